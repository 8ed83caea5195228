namespace SyneLin.OpenModel.Parameters
{
	public enum PolarInputType
	{
		None,
		Angle,
		Position_0,
		RowsCols,
		Length,
		EdgesDist,
		Corner,
		FromCentroid_CountAndStep,
		PolarTurning,
		RadiusAndCount,
		UsingCount,
		Polar,
		Number,
		UsingAngles,
		LeftTop,
		Interaxis
	}
}
