namespace SyneLin.OpenModel.Parameters
{
	public enum AnchorType
	{
		Undefined,
		Straight,
		StraightAnchor,
		Washer,
		WasherPlateCircular,
		WasherPlateRectangular,
		Hook,
		Rebar
	}
}
