using System.Diagnostics;

namespace Singletons
{
	/// <summary>A holder of the connection errors: the frame of a stack trace at an index.</summary>
	internal static class InstanceHolder636
	{
		public static StackFrame Apply(StackTrace trace, int index)
		{
			return trace.GetFrame(index);
		}
	}
}
