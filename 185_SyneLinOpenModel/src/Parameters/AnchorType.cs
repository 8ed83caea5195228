namespace SyneLin.OpenModel.Parameters
{
	public enum AnchorType
	{
		Undefined,
		Straight,
		StraightAnchor,
		WasherPlateCircular,
		WasherPlateRectangular,
		Hook,
		Rebar
	}
}
