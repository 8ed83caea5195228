using System;
using System.Runtime.ExceptionServices;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// Passes on an exception that a service caught, keeping the stack trace it was thrown with.
	/// </summary>
	public static class Catcher
	{
		public static void CatchAndRethrow(Exception ex)
		{
			ExceptionDispatchInfo.Capture(ex).Throw();
		}
	}
}
