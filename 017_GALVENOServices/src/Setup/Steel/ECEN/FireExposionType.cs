namespace GALVENO.Services.Setup.Steel.ECEN
{
	/// <summary>The sides of a member that the fire reaches.</summary>
	public enum FireExposionType
	{
		OneSide,
		Fully,
		FullExposed4Sided,
	}
}
