namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A result component whose governing combinations the dangerous-combination search looks for.
	/// </summary>
	public enum DangerousItem
	{
		// Member internal forces
		N,
		Vy,
		Vz,
		Mx,
		My,
		Mz,
		NMax,
		NMin,
		QyMax,
		QyMin,
		MxMax,
		MxMin,
		MemberLoadAxialForce,
		MemberLoadShearY,
		MemberLoadShearZ,
		MemberLoadTorsionalMoment,
		MemberLoadBendingMomentY,
		MemberLoadBendingMomentZ,
		// Member deformations
		MemberDiplacementX,
		MemberDiplacementY,
		MemberDiplacementZ,
		MemberRotationX,
		MemberRotationY,
		MemberRotationZ,
		// Node supports
		NodeSupportForce,
		NodeSupportForceUnSet,
		NodeSupportForceY,
		NodeSupportForceZ,
		NodeSupportMomentX,
		NodeSupportMomentY,
		NodeSupportMomentZ,
		// Node deformations
		MaxUx,
		MinUx,
		MaxUy,
		MinUy,
		MaxUz,
		MinUz,
		// 2D member internal forces
		MaxNx,
		MinNx,
		MaxNy,
		MinNy,
		MaxNxy,
		MinNxy,
		MaxMx,
		MinMx,
		MaxMy,
		MinMy,
		MaxMxy,
		MinMxy,
		MaxMc,
		MinMc,
		MaxVx,
		MaxVy,
		MaxMt,
		MaxQua,
		// 2D member design forces
		MaxNxD,
		MaxNyD,
		MaxNcD,
		MaxMxD,
		MinMxD,
		MaxMyD,
		MinMyD,
		MaxMcD,
		MinMcD,
		// Tendons
		M,
		V,
		F,
		U,
		Z,
		TOT
	}
}
