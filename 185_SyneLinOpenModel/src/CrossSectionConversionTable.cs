namespace SyneLin.OpenModel
{
	public enum CrossSectionConversionTable
	{
		NoUsed,
		None,
		NoConversion,
		IDEATechnical,
		AISC_15,
		ETABS_AISC_v14,
		Castem,
		DirectOnly,
		StandardOnly,
		StandardAndDirect
	}
}
