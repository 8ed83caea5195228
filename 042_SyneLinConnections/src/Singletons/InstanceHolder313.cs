using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Singletons
{
	/// <summary>A holder of the connection errors: the stack trace of its caller (its own frame left out).</summary>
	internal static class InstanceHolder313
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StackTrace Invoke()
		{
			return new StackTrace(1);
		}
	}
}
