namespace GALVENO.Services.Setup.Steel.ECEN
{
	/// <summary>How the critical steel temperature of the fire check is found.</summary>
	public enum CriticalTemperature
	{
		Poutre,
		Method2,
		UserDefined,
	}
}
