namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a point of the concrete (a vertex of its outline).
	/// </summary>
	public interface IResultPolygonComponent : IResultComponentBase
	{
		/// <summary>Gets the checked point of the concrete with the least strain (compression is negative), or null where none is checked.</summary>
		GALVENO.Services.Concrete.ServicePoint.Results.IResultCheckPoint GetMinStrain();

		/// <summary>Gets the zero-based number of the concrete component (polygon) of the section the result belongs to.</summary>
		int Index { get; }

		/// <summary>Gets the zero-based number of the component's point with the least strain (of its checked points where it has them, else of its own point).</summary>
		int IndexOfExtremeFiberWithMinStrain { get; }

		/// <summary>Gets the plane of strain the concrete component carries from before it acts with the section (its initial state); a zero plane where it has none.</summary>
		CI.Common.PlaneDeformation InitialPlane { get; }
	}
}
