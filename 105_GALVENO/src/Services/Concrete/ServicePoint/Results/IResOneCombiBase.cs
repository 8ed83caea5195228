using CI.Common;
using GALVENO.Analysis;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The result of one check of a section in one combination: the design forces of the
	/// combination, the check value against its limit, and the outcome.
	/// </summary>
	public interface IResOneCombiBase : IResultCheckBase
	{
		/// <summary>Gets the combination the result belongs to.</summary>
		CombinationType CombiType { get; }

		/// <summary>Gets the design internal forces of the combination.</summary>
		InternalForce Fd { get; }

		/// <summary>Gets the angle of the direction the section is checked in, if the check has one.</summary>
		double? CheckAngle { get; }

		/// <summary>Gets the construction phase of a staged section's result; null for a section of one stage.</summary>
		int? Phase { get; }

		/// <summary>Gets or sets the description of the extreme the combination is checked in.</summary>
		string ExtremeName { get; set; }

		/// <summary>Gets the kind of section model the combination's total state is drawn on (the window's and the protocol's pictures).</summary>
		ReinfSectModelType ModelTypeTot { get; }

		/// <summary>Gets the kind of section model of the combination's initial state.</summary>
		ReinfSectModelType ModelTypeIni { get; }

		/// <summary>Gets the result's number, by which the window's combination and time interval lists pick it.</summary>
		int Id { get; }
	}
}
