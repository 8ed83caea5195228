using System.Linq;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.GFRP
{
	/// <summary>
	/// The M-N-kappa diagrams of a section reinforced with GFRP bars: one <see cref="MNKappaDiagramOneCombiGFRP"/> per combination, kind and direction.
	/// </summary>
	public class ResMNKappaDiagramGFRP : ResListChecks
	{
		/// <summary>The diagram of the kind and direction (any direction for <see cref="CalculatedDirection.all"/>) checked at the angle (the decisive one where no angle is given).</summary>
		public IResOneCombiBase GetCombiResultAccAngle(double? checkAngle, CalculationType calcType, CalculatedDirection direction)
		{
			return this.CombiResults.OfType<MNKappaDiagramOneCombiGFRP>()
				.Where(c => c.Check == calcType && (direction == CalculatedDirection.all || c.Direction == direction)
					&& (checkAngle == null || (c.CheckAngle.HasValue && System.Math.Abs(c.CheckAngle.Value - checkAngle.Value) < 1e-6)))
				.OrderByDescending(c => c.CheckValue).FirstOrDefault();
		}
	}
}
