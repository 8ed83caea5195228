using System;
using System.Windows.Interop;

namespace SyneLin.Common
{
	/// <summary>
	/// Raises <see cref="Idle"/> each time the user interface thread falls idle, while it is started.
	/// </summary>
	public class IdleEventGenerator : IIdleEvent, IIdleEventGenerator
	{
		private bool started;

		public event EventHandler Idle;

		public void Start()
		{
			if (!this.started)
			{
				this.started = true;
				ComponentDispatcher.ThreadIdle += OnThreadIdle;
			}
		}

		public void Stop()
		{
			if (this.started)
			{
				this.started = false;
				ComponentDispatcher.ThreadIdle -= OnThreadIdle;
			}
		}

		public void RaiseIdle()
		{
			Idle?.Invoke(this, EventArgs.Empty);
		}

		private void OnThreadIdle(object sender, EventArgs e)
		{
			RaiseIdle();
		}
	}
}
