namespace PrideZa.Plugin.Utilities
{
	using System.Diagnostics;
	using System.Threading;
	using Microsoft.Win32.SafeHandles;

	/// <summary>
	/// A wait handle that is signalled when the process ends, to wait for it beside other handles.
	/// </summary>
	public class ProcessWaitHandle : WaitHandle
	{
		public ProcessWaitHandle(Process process)
		{
			SafeWaitHandle = new SafeWaitHandle(process.Handle, false);
		}
	}
}
