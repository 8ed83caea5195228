namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	[System.Flags]
	public enum CssCompModelAttribute
	{
		None = 0,
		Concrete = 1,
		Reinforcement = 2,
		Tendon = 4,
		eStirrup = 8,
		eReinfBar = 16,
		ReinfBar = 32,
		UserModel = 64,
		ReinforcementStrands = 128,
		eReinfBarsGroup = 256,
		FrpReinforcement = 512,
		StrainCompressedReinforcement2 = 1024,
		PCSS = 2048,
		ESS = 4096,
		Css = 8192,
		InSection2D = 16384,
		eCover = 32768,
		eMountingBar = 65536,
		PlainBar = 131072,
		Stirrup = 262144,
		TendonBar = 524288,
		CssComponent = 1048576,
		CssJoint = 2097152,
		CssCompModelLongReinfDesigned = 4194304,
		CONCRETE = 8388608,
		CONCRETE_LAYER = 16777216,
		CONCRETE_FIBER = 33554432,
		ConcreteCircleWithBounds = 67108864,
		HorStressStrainComponentsReinf2 = 134217728,
		ColumnRectangle = 268435456,
		complete = 536870912,
		Steel = 1073741824,
	}
}
