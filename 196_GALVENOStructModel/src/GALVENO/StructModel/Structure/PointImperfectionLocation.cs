namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Where on a segment a point's initial imperfection moves it: its start, its end or (on an arc) its
	/// centre.
	/// </summary>
	public enum PointImperfectionLocation
	{
		Start,
		End,
		Center,
	}
}
