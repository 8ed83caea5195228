namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// The welding type of the SNIP weld checks; the RUS code setup hands the number on to the
	/// solver's mesh setup, which counts manual 0, machine with small rods 1, automatic and machine 2,
	/// automatic 3.
	/// </summary>
	public enum WeldingTypeSNIP
	{
		Manual_MachineBigRodDiam = 0,
		Machine_SmallRodDiam = 1,
		Automatic_Machine_Mixture = 2,
		Automatic = 3,
		StructuralWelds,
		WeldingTypeSNIP_SimpleLinearWithKorrosion
	}
}
