using System;
using System.Windows.Shell;
using GALVENO.UI.Common.Events;
using SyneLin.Common;
using Prism.Events;

namespace SyneLin.WsBase.PlugIn.Framework
{
	/// <summary>
	/// Shows a long job's progress through the <see cref="ProgressChangeEvent"/>: created, it shows
	/// the progress under its title; each report shows the new message; disposed, it ends the showing.
	/// </summary>
	public class CalculationProgress : ICalculationProgress
	{
		private readonly ProgressChangeEvent progressEvent;

		private readonly string title;

		public CalculationProgress(IEventAggregator eventAggregator, string title, TaskbarItemProgressState progressState)
		{
			this.progressEvent = eventAggregator.GetEvent<ProgressChangeEvent>();
			this.title = title;
			this.ProgressState = progressState;
			this.progressEvent.Publish(new ProgressChangeArgs(true, title, string.Empty));
		}

		public event EventHandler Cancelled;

		/// <summary>Gets the taskbar's progress state while the job runs.</summary>
		public TaskbarItemProgressState ProgressState { get; }

		public void Report(double value, string message)
		{
			this.progressEvent.Publish(new ProgressChangeArgs(true, this.title, message));
		}

		public void SetProgress(double value, string message)
		{
			this.Report(value, message);
		}

		public void Dispose()
		{
			this.progressEvent.Publish(new ProgressChangeArgs(false, this.title, string.Empty));
		}

		protected void OnExceptionMessage(string function, string message)
		{
			this.progressEvent.Publish(new ProgressChangeArgs(true, this.title, function + ": " + message));
		}

		protected void OnProgressMessage(double percent, string message)
		{
			this.Report(percent, message);
		}

		protected void OnIterationMessage(double percent, string message, string iteration)
		{
			this.Report(percent, message + " " + iteration);
		}
	}
}
