namespace PrideZa.ConnectionBasicTypes.Data
{
	public enum ConeBreakoutCheckType
	{
		None,
		Both,
		ForNonWeldedHeadBolts_Errors,
		CheckAndBasePlateOnly,
		SingleBoltGroup,
		Simple,
		All,
		ForWeldedHeadBolts_Errors,
		ForNonWeldedHeadBolts_WarningsAndErrors_Sj250mm,
		ForWeldedHeadBolts_WarningsAndErrors_Sj100mm,
		Tension,
		Shear,
		WarningsAndErrors,
		CheckOnly,
		BasePlateOnly,
		DoNotCheck,
		Ignored,
		PlateAndBolt,
		TensOnly_ShearFree,
		TensOnly_Ns,
		TensOnly_NsAndShear,
		ShearOnly
	}
}
