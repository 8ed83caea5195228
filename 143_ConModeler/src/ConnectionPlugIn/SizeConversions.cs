namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Factors between the units in which the commands give their imperial defaults and metres.
	/// </summary>
	public static class SizeConversions
	{
		public const double InchToMeter = 0.0254;
	}
}
