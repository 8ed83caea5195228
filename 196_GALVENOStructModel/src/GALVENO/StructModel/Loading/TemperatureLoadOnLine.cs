using System;
using CI.DataModel;
using CI.Geometry2D;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A fire (temperature) load along a line: the exposure curve (time, temperature) and the
	/// exposure's times, the steel's initial temperature and the moisture profile, as the open
	/// model's check reads them.
	/// </summary>
	[Serializable]
	public class TemperatureLoadOnLine : ElementBase
	{
		/// <summary>
		/// The exposure curve: X the time, Y the temperature (K).
		/// </summary>
		public IPolygon2D ExposuredLine { get; set; } = new Polygon2D();

		public double CoolingPhasesExposureTimeH { get; set; }

		public double FireExposureTimeMinutes { get; set; }

		public double InitialSteelTemperatureC { get; set; }

		public double MoistureProfile { get; set; }

		public double CoolingPhasesExposureTimeHAsDouble => CoolingPhasesExposureTimeH;

		public double FireExposureTimeMinutesAsDouble => FireExposureTimeMinutes;

		public double InitialSteelTemperatureCAsDouble => InitialSteelTemperatureC;

		public double MoistureProfileAsDouble => MoistureProfile;
	}
}
