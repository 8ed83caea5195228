namespace SyneLin.OpenModel.Connection
{
	public enum CutOrientation
	{
		Default,
		Parallel,
		Perpendicular,
		FarSide,
		OtherToAxis,
		OnEdge
	}
}
