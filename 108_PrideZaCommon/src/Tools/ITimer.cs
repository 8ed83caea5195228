/*
 * Timer contract with start, stop, an interval, a Tick event, an enabled flag and a tag.
 */
using System;

namespace PrideZa.Common.Tools
{
	public interface ITimer
	{
		void Start();
		void Stop();
		TimeSpan IntervalSet { get; set; }
		event EventHandler Tick;
		bool IsEnebled { get; set; }
		object Tag { get; set; }
	}
}
