namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a point of the concrete (a vertex of its outline).
	/// </summary>
	public interface IResultPolygonComponent : IResultComponentBase
	{
	}
}
