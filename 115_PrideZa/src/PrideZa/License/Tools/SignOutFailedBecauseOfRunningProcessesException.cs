/*
 * Signals that sign-out was refused because other instances of the application are running. It
 * keeps the list of strings passed for those instances in OtherRunningProcesses, so the caller can
 * show which ones to close.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.License.Tools
{
	public class SignOutFailedBecauseOfRunningProcessesException : Exception
	{
		private readonly IList<string> _otherRunningProcesses;

		public SignOutFailedBecauseOfRunningProcessesException(IList<string> otherRunningProcesses) : base("Cannot logout because there are other running instances of the application. These are the running instances of the application, you need to close them first.")
		{
			_otherRunningProcesses = otherRunningProcesses;
		}

		public IList<string> OtherRunningProcesses => _otherRunningProcesses;
	}
}
