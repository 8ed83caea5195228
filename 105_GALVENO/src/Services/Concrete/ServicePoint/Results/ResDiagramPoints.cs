using System;
using System.Collections.Generic;
using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The points of a section's interaction diagram, at the design values of the persistent and
	/// transient design situations and at those of the accidental ones. The points are no check:
	/// the result is calculated where there are points, and its check value is none.
	/// </summary>
	public class ResDiagramPoints : IResultCheckBase
	{
		public List<ResultDiagramCapacityUltimaLimitMoments> PermanentForces { get; } = new List<ResultDiagramCapacityUltimaLimitMoments>();

		public List<ResultDiagramCapacityUltimaLimitMoments> AccidentalForces { get; } = new List<ResultDiagramCapacityUltimaLimitMoments>();

		public double CheckValue => 0.0;

		public double LimitCheckValue => 0.0;

		public CheckResult Result => this.PermanentForces.Count + this.AccidentalForces.Count > 0 ? CheckResult.OK : CheckResult.NotCalculated;

		/// <summary>Gets or sets the kind of check or calculation the result belongs to (set by whoever makes it).</summary>
		public CalculationType Check { get; set; }

		public Guid CalculatorId { get; set; }

		public INonConformityInSection NonConformityInSection => null;
	}
}
