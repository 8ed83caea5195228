using System.ComponentModel;

namespace RobotToIdeaOpenModelBase
{
	/// <summary>
	/// The link reports its progress to the worker with the arguments named progressPercent and
	/// userState; this hands them on to the worker's own ReportProgress.
	/// </summary>
	public static class BackgroundWorkerProgress
	{
		public static void ReportProgress(this BackgroundWorker worker, int progressPercent, object userState)
		{
			worker.ReportProgress(progressPercent, userState);
		}
	}
}
