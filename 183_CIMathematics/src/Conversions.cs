namespace CI.Mathematics
{
	/// <summary>
	/// Conversions between the units of the user and the system units (SI: metre, second, kelvin, radian).
	/// </summary>
	public static class Conversions
	{
		private const double SecondsPerDay = 86400.0;

		private const double DaysPerYear = 365.0;

		public static double DaysToSystem(double days) => days * SecondsPerDay;

		public static double SystemToDays(this double seconds) => seconds / SecondsPerDay;

		public static double YearsToSystem(double years) => DaysToSystem(years * DaysPerYear);

		public static double CentigradeToSystem(double centigrade) => centigrade + 273.15;

		public static double DegreesToRadians(double degrees) => degrees * System.Math.PI / 180.0;

		public static double InchToMeter(double inches) => inches * 0.0254;

		/// <summary>
		/// The position of the time (days) on a logarithmic time axis that starts at the origin
		/// (days): log10(1 + time - origin), 0 at the origin and 1 nine days after it.
		/// </summary>
		public static double ToLogAxis(double time, double origin) => System.Math.Log10(1.0 + time - origin);
	}
}
