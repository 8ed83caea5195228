using System;
using GALVENO.Services.NonConformity;

namespace GALVENO.Results.Checks
{
	/// <summary>
	/// The result of one check: the value checked against its limit, the outcome, and the
	/// calculator that made it.
	/// </summary>
	public interface IResultCheckBase
	{
		/// <summary>Gets the value of the check.</summary>
		double CheckValue { get; }

		/// <summary>Gets the limit the check value is compared with.</summary>
		double LimitCheckValue { get; }

		/// <summary>Gets the outcome of the check.</summary>
		CheckResult Result { get; }

		/// <summary>Gets or sets the id of the calculator that made the result.</summary>
		Guid CalculatorId { get; set; }

		/// <summary>Gets the findings of the check in the section (null where it has none).</summary>
		INonConformityInSection NonConformityInSection { get; }

		/// <summary>Gets the kind of check or calculation the result belongs to.</summary>
		CalculationType Check { get; }
	}
}
