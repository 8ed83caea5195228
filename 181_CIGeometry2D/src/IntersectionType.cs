namespace CI.Geometry2D
{
	/// <summary>
	/// Which crossing of a line with a polyline is asked for: the first one along the line's
	/// direction (StartPoint, CrossBegin) or the last one (EndPoint, CrossEnd).
	/// </summary>
	public enum IntersectionType
	{
		StartPoint,
		EndPoint,
		CrossBegin,
		CrossEnd
	}
}
