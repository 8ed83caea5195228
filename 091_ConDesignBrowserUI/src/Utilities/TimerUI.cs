/*
 * Adapts a WPF DispatcherTimer to ITimer, so ticks arrive on the dispatcher of the thread that
 * created the wrapper. The constructor hooks the inner timer's Tick to a handler that raises this
 * wrapper's Tick with itself as sender. Interval, enabled state and Tag read and write the inner
 * timer directly.
 */
using PrideZa.Common.Tools;
using System;
using System.Windows.Threading;

namespace ConDesignBrowserUI.Utilities
{
    public class TimerUI : ITimer
    {
        DispatcherTimer InternalTimer;

        public event EventHandler Tick;

        public TimerUI()
        {
            this.InternalTimer = new DispatcherTimer();
            this.InternalTimer.Tick += this.InternalTimer_Tick;
        }

        /// <summary>
        /// Example: 0, 1, 30 gives a 90-second interval; DispatcherTimer throws when a negative
        /// interval is assigned.
        /// </summary>
        public TimeSpan IntervalSet(int hours, int minutes, int seconds)
        {
            TimeSpan interval = new TimeSpan(hours, minutes, seconds);
            InternalTimer.Interval = interval;
            return interval;
        }

        private void InternalTimer_Tick(object sender, EventArgs e)
        {
            this.Tick?.Invoke(this, new EventArgs());
        }

        public void Start()
        {
            InternalTimer.Start();
        }

        public void Stop()
        {
            InternalTimer.Stop();
        }

        /// <summary>
        /// Implemented explicitly, so it is reached only through an ITimer reference and does not
        /// clash with the IntervalSet method.
        /// </summary>
        TimeSpan ITimer.IntervalSet { get => InternalTimer.Interval; set => InternalTimer.Interval = value; }
        public bool IsEnebled { get => InternalTimer.IsEnabled; set => InternalTimer.IsEnabled = value; }
        public object Tag { get => InternalTimer.Tag; set => InternalTimer.Tag = value; }
    }
}
