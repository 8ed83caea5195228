namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a point of the concrete.
	/// </summary>
	public class ResultPolygonComponent : ResultComponentBase, IResultPolygonComponent
	{
	}
}
