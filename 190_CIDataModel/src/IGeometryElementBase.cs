namespace CI.DataModel
{
	/// <summary>
	/// A model element that is placed by a geometry item (a point on a line, a polyline ...).
	/// Its callers (165's handlers, 125's, 006's presenters) all read it from CI.DataModel.
	/// </summary>
	public interface IGeometryElementBase
	{
		ElementBase Geometry { get; set; }
	}
}
