namespace GALVENO.Services.Setup.Steel.ECEN
{
	/// <summary>The gas temperature curve of the fire.</summary>
	public enum TemperatureCurve
	{
		Standard,
		Nominal,
		Cellulosic,
	}
}
