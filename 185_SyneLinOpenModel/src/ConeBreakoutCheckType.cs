namespace SyneLin.OpenModel
{
	public enum ConeBreakoutCheckType
	{
		None,
		DoNotCheck,
		CheckOnly,
		CheckAndBasePlateOnly,
		BasePlateOnly,
		CheckNone,
		Simple,
		All,
		SingleBoltGroup,
		Both,
		Shear,
		Tension,
		CheckSeperately,
		ForNonWeldedHeadBolts_Errors,
		ForNonWeldedHeadBolts_WarningsAndErrors_Sj250mm,
		ForWeldedHeadBolts_Errors,
		ForWeldedHeadBolts_WarningsAndErrors_Sj100mm
	}
}
