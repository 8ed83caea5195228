namespace PrideZa.ConnectionBasicTypes.Data
{
	public enum WeldingTypeSNIP
	{
		StructuralWelds,
		Automatic_Machine_Mixture,
		Manual_MachineBigRodDiam,
		Machine_SmallRodDiam,
		Automatic,
		WeldingTypeSNIP_SimpleLinearWithKorrosion
	}
}
