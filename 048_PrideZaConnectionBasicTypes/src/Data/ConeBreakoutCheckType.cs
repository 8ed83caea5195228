namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Which cone breakout checks apply. Both, Tension and Shear are numbered so that the flag tests of
	/// AnchorageTypeFactory ((Tension | Both).HasFlag, (Shear | Both).HasFlag) hold for them alone.
	/// </summary>
	public enum ConeBreakoutCheckType
	{
		None = 4,
		Both = 0,
		ForNonWeldedHeadBolts_Errors = 8,
		CheckAndBasePlateOnly = 9,
		SingleBoltGroup = 10,
		Simple = 11,
		All = 12,
		ForWeldedHeadBolts_Errors = 13,
		ForNonWeldedHeadBolts_WarningsAndErrors_Sj250mm = 14,
		ForWeldedHeadBolts_WarningsAndErrors_Sj100mm = 15,
		Tension = 1,
		Shear = 2,
		WarningsAndErrors = 16,
		CheckOnly = 17,
		BasePlateOnly = 18,
		DoNotCheck = 19,
		Ignored = 20,
		PlateAndBolt = 21,
		TensOnly_ShearFree = 22,
		TensOnly_Ns = 23,
		TensOnly_NsAndShear = 24,
		ShearOnly = 25
	}
}
