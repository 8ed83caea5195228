namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>
	/// The exposure classes of EN 1992-1-1 Table 4.1, from no risk through carbonation, chlorides and
	/// sea water to freeze/thaw and chemical attack.
	/// </summary>
	public enum ExposureClassEc2
	{
		None,
		X0,
		XC1,
		XC2,
		XC3,
		XC4,
		XD1,
		XD2,
		XD3,
		XS1,
		XS2,
		XS3,
		XF1,
		XF2,
		XF3,
		XF4,
		XA1,
		XA2,
		XA3,
	}
}
