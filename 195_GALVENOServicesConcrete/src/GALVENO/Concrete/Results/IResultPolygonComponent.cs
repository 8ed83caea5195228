namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a point of the concrete (a vertex of its outline).
	/// </summary>
	public interface IResultPolygonComponent : IResultComponentBase
	{
		/// <summary>Gets the checked point of the concrete with the least strain (compression is negative), or null where none is checked.</summary>
		GALVENO.Services.Concrete.ServicePoint.Results.IResultCheckPoint GetMinStrain();
	}
}
