using System;
using System.Diagnostics;
using System.Linq;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// Gives an exception that carries no stack trace (one thrown by native code) the frames of the code that
	/// caught it, under the data key "StackTrace".
	/// </summary>
	public static class ExceptionStackTraceExtensions
	{
		public static T WithStackTrace<T>(this T ex, int maxFrames) where T : Exception
		{
			if (string.IsNullOrEmpty(ex.StackTrace) && !ex.Data.Contains("StackTrace"))
			{
				StackFrame[] frames = new StackTrace(1, true).GetFrames() ?? new StackFrame[0];
				ex.Data["StackTrace"] = string.Join(Environment.NewLine, frames.Take(maxFrames).Select(f => f.ToString().TrimEnd()));
			}
			return ex;
		}
	}
}
