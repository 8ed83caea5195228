using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// What every DRD check result gives, whether it is the data (<see cref="BaseCheckResData"/>) or
	/// its wrapper on the client: its id, name and item, the check value against its limit, and the
	/// calculation case, subcase and increment that it was found in.
	/// </summary>
	public interface IBaseCheckResData
	{
		int Id { get; set; }

		string Name { get; }

		double CheckValue { get; }

		double LimitCheckValue { get; }

		bool IsCalculated { get; }

		bool NotAppliedAllLoad { get; }

		int CalcCaseId { get; }

		/// <summary>The id of the calculation case (the load case) of the result, the same as <see cref="CalcCaseId"/>.</summary>
		int LoadCaseId { get; }

		string CalcCaseName { get; }

		CalcCaseType CalcCaseType { get; }

		SubCaseType SubCaseType { get; }

		bool IncludePrestressing { get; }

		double Increment { get; }

		string IncrementString { get; }

		string ItemName { get; }
	}
}
