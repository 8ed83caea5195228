using System.Collections.Generic;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The fire resistance of a column by method B (EN 1992-1-2 5.3.3, Table 5.2b): the rows of
	/// the table, the conditions the method assumes, and the intermediate values that select the
	/// row (the protocol's table reads them by name).
	/// </summary>
	public interface IResFireResistanceTableColumnBEC2
	{
		/// <summary>Gets the rows of the table's check.</summary>
		IList<IFireResistanceTableValue> Values { get; }

		/// <summary>Gets the conditions of the method and whether they all hold.</summary>
		IList<IFireResistanceTableValue> AssumptionValues { get; }

		CheckResult AssumptionResult { get; }

		/// <summary>Gets the concrete area and its design strength.</summary>
		double Ac { get; }

		double fcd { get; }

		/// <summary>Gets the reinforcement area and its design yield strength.</summary>
		double As { get; }

		double fyd { get; }

		/// <summary>Gets the mechanical reinforcement ratio (EN 1992-1-2 (5.8b)).</summary>
		double omega { get; }

		/// <summary>Gets the load level at normal temperature (EN 1992-1-2 (5.8a)).</summary>
		double n { get; }

		/// <summary>Gets the design axial load in the fire situation (the table's N0,Ed,fi column).</summary>
		double N0ed_fi { get; }
	}
}
