namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The direction of a load and the coordinate system it is given in, under each name the suite's loads use.
	/// </summary>
	public enum LoadDirection
	{
		X,
		Z,
		X_Dir,
		LD_X,
		LD_Y,
		OnX,
		Yw,
		Zw,
		Local,
		Global,
		LocalCoords,
		GlobalCoords,
		GlobalCoor,
		Local_z,
		LdrLCS,
		LCS,
		GCS,
		NormProjected,
		InElementCSys,
		LineCoordinateSystem,
		Direction_global,
		Direction_local,
		LOAD_DIRECTION_LOCAL_OR_PRINCIPAL,
		LoadDirection_Positive,
		LoadDirection_Negative,
		PositiveDirection,
		NegativeDirection,
		eDirectionNegativeZ,
		eDirectionNegativeZLCS,
		LEN_Z_L,
	}
}
