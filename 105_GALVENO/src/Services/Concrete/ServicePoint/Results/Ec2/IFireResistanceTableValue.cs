using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// One row of a tabulated fire resistance check: the member's value of a quantity against the
	/// table's limit, and the outcome.
	/// </summary>
	public interface IFireResistanceTableValue : IResultCheckBase
	{
		/// <summary>Gets the quantity of the row.</summary>
		TableValueType ValueType { get; }

		/// <summary>Gets the member's value of the quantity.</summary>
		double Value { get; }

		/// <summary>Gets the value the table requires.</summary>
		double LimitValue { get; }
	}
}
