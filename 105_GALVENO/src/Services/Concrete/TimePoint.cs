using System;

namespace GALVENO.Services.Concrete
{
	/// <summary>
	/// One time of a member's time axis.
	/// </summary>
	[Serializable]
	public class TimePoint : ITimePoint
	{
		public TimePoint()
		{
		}

		public TimePoint(string name, double time, string description, bool stage, double age, bool prestressing, bool lastConstructionStage, bool? fix2DRotation)
		{
			Name = name;
			Time = time;
			Description = description;
			Stage = stage;
			Age = age;
			Prestressing = prestressing;
			LastConstructionStage = lastConstructionStage;
			Fix2DRotation = fix2DRotation;
		}

		public string Name { get; set; }

		public double Time { get; set; }

		public string Description { get; set; }

		public bool Stage { get; set; }

		public double Age { get; set; }

		public bool Prestressing { get; set; }

		public bool LastConstructionStage { get; set; }

		public bool? Fix2DRotation { get; set; }
	}
}
