using System.Diagnostics;
using System.Reflection;

namespace Singletons
{
	/// <summary>A holder of the connection errors: the method of a stack frame.</summary>
	internal static class SingletonHolder1087
	{
		public static MethodBase Apply(StackFrame frame)
		{
			return frame.GetMethod();
		}
	}
}
