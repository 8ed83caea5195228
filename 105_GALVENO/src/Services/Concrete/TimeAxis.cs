using System;
using System.Collections.CI.Common;
using System.Collections.Generic;

namespace GALVENO.Services.Concrete
{
	/// <summary>
	/// The time axis of a member's creep and shrinkage analysis.
	/// </summary>
	[Serializable]
	public class TimeAxis : ITimeAxis
	{
		private readonly ObservableList<ITimePoint> times = new ObservableList<ITimePoint>();

		public IList<ITimePoint> Times => times;

		public bool? AllowCheckInAgeLess3Days { get; set; }

		/// <summary>Gets the time of the point added last (0 before any is added).</summary>
		public double LastAddedTime { get; private set; }

		public ITimePoint AddTime(string name, double time, string description, bool stage, double age, bool prestressing, bool lastConstructionStage, bool? allowCheckInAgeLess3Days = null, bool fix2DRotation = false)
		{
			if (allowCheckInAgeLess3Days.HasValue)
			{
				AllowCheckInAgeLess3Days = allowCheckInAgeLess3Days;
			}
			TimePoint timePoint = new TimePoint(name, time, description, stage, age, prestressing, lastConstructionStage, fix2DRotation);
			times.Add(timePoint);
			LastAddedTime = time;
			return timePoint;
		}

		public void DeleteTime(ITimePoint timePoint)
		{
			times.Remove(timePoint);
		}
	}
}
