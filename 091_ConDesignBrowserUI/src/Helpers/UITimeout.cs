/*
 * Runs an action once on the calling thread's dispatcher after a delay, using a fresh
 * DispatcherTimer for each call.
 */
namespace ConDesignBrowserUI.Helpers
{
	using System;
	using System.Windows;
	using System.Windows.Threading;

	internal static class UITimeout
	{
		public static void SetTimeout(int milliseconds, Action func)
		{
			DispatcherTimer timer = new DispatcherTimer
			{
				Interval = new TimeSpan(0, 0, 0, 0, milliseconds)
			};
			timer.Tick += (s, a) =>
			{
				DispatcherTimer source = s as DispatcherTimer;
				// Stopping first keeps the tick from repeating.
				source.Stop();
				func.Invoke();
			};
			timer.Start();
		}
	}
}
