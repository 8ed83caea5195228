using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The linear elastic stresses of a section's concrete fibres in one combination.
	/// </summary>
	public class ResLinearStressOneCombi : ResOneCombiBase
	{
		/// <summary>Gets the concrete fibres with their strains and stresses.</summary>
		public List<IResultCheckPoint> ConcretePoints { get; } = new List<IResultCheckPoint>();

		/// <summary>
		/// Gets the extreme fibres: the one of the least stress (most compressed) and the one of the
		/// greatest; one where they are the same, none where the section has no fibres.
		/// </summary>
		public IEnumerable<IResultCheckPoint> GetExtremeFibers()
		{
			if (this.ConcretePoints.Count == 0)
			{
				return Enumerable.Empty<IResultCheckPoint>();
			}

			IResultCheckPoint min = this.ConcretePoints.OrderBy(p => p.Stress).First();
			IResultCheckPoint max = this.ConcretePoints.OrderByDescending(p => p.Stress).First();
			return ReferenceEquals(min, max) ? new[] { min } : new[] { min, max };
		}
	}
}
