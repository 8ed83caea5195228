using System.Reflection;

namespace Singletons
{
	/// <summary>A holder of the connection errors: the name of a method.</summary>
	internal static class InstanceHolder0727
	{
		public static string Apply(MethodBase method)
		{
			return method.Name;
		}
	}
}
