using System.Linq;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The M-N-kappa diagrams of a section checked to EN 1992: one <see cref="MNKappaDiagramOneCombiEC2"/> per combination, kind and direction.
	/// </summary>
	public class ResMNKappaDiagramEC2 : ResListChecks, IResMNKappaDiagramEC2
	{
		/// <inheritdoc/>
		public IResOneCombiBase GetCombiResultAccAngle(double? checkAngle, CalculationType calcType, CalculatedDirection direction)
		{
			return this.CombiResults.OfType<MNKappaDiagramOneCombiEC2>()
				.Where(c => c.Check == calcType && (direction == CalculatedDirection.all || c.Direction == direction)
					&& (checkAngle == null || (c.CheckAngle.HasValue && System.Math.Abs(c.CheckAngle.Value - checkAngle.Value) < 1e-6)))
				.OrderByDescending(c => c.CheckValue).FirstOrDefault();
		}
	}
}
