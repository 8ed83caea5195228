using System;
using System.Windows.Shell;
using GALVENO.UI.Common.Events;
using SyneLin.Common;
using Prism.Events;

namespace SyneLin.WsBase.PlugIn.Framework
{
	/// <summary>
	/// Shows a long job's progress through the <see cref="ProgressChangeEvent"/>: created, it shows
	/// the progress under its title; each report shows the new message; the user's cancel (the
	/// <see cref="CancelEvent"/>) raises <see cref="Cancelled"/>; disposed, it ends the showing.
	/// </summary>
	public class CalculationProgress : ICalculationProgress
	{
		private readonly ProgressChangeEvent progressEvent;

		private readonly string title;

		private readonly CancelEvent cancelEvent;

		public CalculationProgress(IEventAggregator eventAggregator, string title, TaskbarItemProgressState progressState)
		{
			this.progressEvent = eventAggregator.GetEvent<ProgressChangeEvent>();
			this.title = title;
			this.ProgressState = progressState;
			this.progressEvent.Publish(new ProgressChangeArgs(true, title, string.Empty));
			// The user's cancel of the progress shown (the program's CancelEvent) cancels the job.
			this.cancelEvent = eventAggregator.GetEvent<CancelEvent>();
			this.cancelEvent.Subscribe(this.OnCancel, true);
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

		public void Message(string message, string details)
		{
			this.OnExceptionMessage(message, details);
		}

		public void Dispose()
		{
			this.cancelEvent.Unsubscribe(this.OnCancel);
			this.progressEvent.Publish(new ProgressChangeArgs(false, this.title, string.Empty));
		}

		private void OnCancel()
		{
			this.Cancelled?.Invoke(this, EventArgs.Empty);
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
