namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum CrackWidthType
	{
		None,
		CrackWidth,
		Dl,
		CNA,
		CA,
		DS,
		TP,
		TPPP,
		TPMP,
	}
}
