namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// The direction of a member's system length: flexural buckling about its axes, lateral
	/// torsional buckling, deflection and the critical moment.
	/// </summary>
	public enum BucklingDirection
	{
		yy,
		zz,
		yz,
		LtbBeamsAndColumns,
		LtbBottomSide,
		LtbUpperSide,
		defy,
		defz,
		Mcr,
		C1,
		X,
		Y,
		Z,
		XY,
		XZ,
		XY_Lateral,
		XZ_Lateral,
		CornerFlange,
		ByMember_About_Vw,
		Torsional,
		ByMember_About_Local_Plane,
		Additional_About_Local_Plane,
		Additional_Torsional,
		kyb,
		kzb,
		W,
		FW,

		// The other names under which the callers read the same directions.
		YY = yy,
		BUCK_YY = yy,
		YdirBuckling = yy,
		ByMember_About_Vy = yy,
		ZZ = zz,
		BUCK_ZZ = zz,
		ZdirBuckling = zz,
		ByMember_About_Vz = zz,
		YZ = yz,
		BUCK_YZ = yz,
		TorBuckling = yz,
		TorsionalFlexural = yz,
		LTB = LtbBeamsAndColumns,
		BUCK_LTB = LtbBeamsAndColumns,
		LtbBuckling = LtbBeamsAndColumns,
		LTBBottomSide = LtbBottomSide,
		BUCK_LTB_LOW = LtbBottomSide,
		LTBUpperSide = LtbUpperSide,
		DefYY = defy,
		DeflectionYY = defy,
		YdirBucklingDefl = defy,
		DefZZ = defz,
		DeflectionZZ = defz,
		ZdirBucklingDefl = defz,
		MCR = Mcr,
	}
}
