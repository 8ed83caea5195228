using System.Linq;
using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a point of the concrete.
	/// </summary>
	public class ResultPolygonComponent : ResultComponentBase, IResultPolygonComponent
	{
		/// <inheritdoc/>
		public int Index { get; set; }

		public CI.Common.PlaneDeformation InitialPlane { get; set; } = new CI.Common.PlaneDeformation();

		/// <inheritdoc/>
		public int IndexOfExtremeFiberWithMinStrain => (this.GetMinStrain()?.PointIndex ?? this.PointIndex) - 1;

		/// <inheritdoc/>
		public IResultCheckPoint GetMinStrain()
		{
			return this.Eps?.OrderBy(p => p.Strain).FirstOrDefault();
		}
	}
}
