using System.Reflection;

namespace Singletons
{
	/// <summary>A holder of the connection errors: the name of the type that declares a method.</summary>
	internal static class TypeNameProvider
	{
		public static string Apply(MethodBase method)
		{
			return method.DeclaringType.Name;
		}
	}
}
