using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace GALVENO.Imports
{
	/// <summary>
	/// Waiting for another process to end without stopping a UI thread.
	/// </summary>
	public static class ProcessExtensionWithUiThreadChecks
	{
		/// <summary>
		/// Returns when the process has exited. On a thread that runs a dispatcher (a UI thread) the
		/// wait itself runs on a worker thread while the dispatcher goes on processing its queue;
		/// on any other thread the process is waited for directly.
		/// </summary>
		public static void WaitForExitOnNonUiThread(this Process process)
		{
			if (Dispatcher.FromThread(Thread.CurrentThread) == null)
			{
				process.WaitForExit();
				return;
			}

			DispatcherFrame frame = new DispatcherFrame();
			Task.Run(() => process.WaitForExit()).ContinueWith(_ => frame.Continue = false);
			Dispatcher.PushFrame(frame);
		}
	}
}
