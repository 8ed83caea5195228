namespace SyneLin.OpenModel.Concrete
{
	public enum NationalAnnexCode
	{
		None,
		Undefined,
		GENERAL,
		AT,
		BE,
		BG,
		CZ,
		DE,
		DK,
		EE,
		ES
	}
}
