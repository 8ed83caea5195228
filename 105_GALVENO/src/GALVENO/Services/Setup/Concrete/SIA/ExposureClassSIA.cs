namespace GALVENO.Services.Setup.Concrete.SIA
{
	/// <summary>
	/// The exposure classes of the SIA code (SN EN 206 with the Swiss split of XD2 into XD2a and
	/// XD2b), from no risk through carbonation, chlorides and sea water to freeze/thaw and chemical attack.
	/// </summary>
	public enum ExposureClassSIA
	{
		X0,
		XC1,
		XC2,
		XC3,
		XC4,
		XD1,
		XD2a,
		XD2b,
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
