namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum FrResistanceType
	{
		WallSymmNonBearingNadIEsteqBearing,
		WallSymmNonBearingNadIEsteqNonBearing,
		WallLocSymmNonBearingNadIEsteqBearing,
		WallLocSymmNonBearingNadIEsteqNonBearing,
		WallLocNonSymmNonBearingNadIEsteqBearing,
		WallLocNonSymmNonBearingNadIEsteqNonBearing,
	}
}
