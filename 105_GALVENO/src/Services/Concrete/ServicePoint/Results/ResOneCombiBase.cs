using System;
using CI.Common;
using GALVENO.Analysis;
using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The result of one check of a section in one combination, as the calculation fills it.
	/// </summary>
	public class ResOneCombiBase : IResOneCombiBase
	{
		/// <inheritdoc/>
		public CombinationType CombiType { get; set; }

		/// <inheritdoc/>
		public int? Phase { get; set; }

		/// <inheritdoc/>
		public InternalForce Fd { get; set; }

		/// <inheritdoc/>
		public double? CheckAngle { get; set; }

		/// <inheritdoc/>
		public string ExtremeName { get; set; }

		/// <inheritdoc/>
		public CheckResult Result { get; set; }

		/// <inheritdoc/>
		public double CheckValue { get; set; }

		/// <inheritdoc/>
		public double LimitCheckValue { get; set; }

		/// <summary>Gets or sets the kind of check or calculation the result belongs to (set by whoever makes it).</summary>
		public CalculationType Check { get; set; }

		/// <inheritdoc/>
		public Guid CalculatorId { get; set; }

		/// <inheritdoc/>
		public INonConformityInSection NonConformityInSection { get; set; } = new NonConformityInSection();

		public ReinfSectModelType ModelTypeTot { get; set; }

		public ReinfSectModelType ModelTypeIni { get; set; }

		/// <inheritdoc/>
		public int Id { get; set; }
	}
}
