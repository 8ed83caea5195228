namespace PrideZa.Plugin
{
	using System;

	/// <summary>
	/// Carries the new status of the hosted application.
	/// </summary>
	public class ISEventArgs : EventArgs
	{
		public ISEventArgs(AppStatus status)
		{
			Status = status;
		}

		public AppStatus Status { get; }
	}

	public delegate void ISEventHandler(object sender, ISEventArgs e);
}
