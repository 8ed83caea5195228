using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// How the loads are evaluated for the results: the load case, combination or result class
	/// whose results are read for the calculation.
	/// </summary>
	public interface ITypeLoadEvaluation
	{
		/// <summary>Gets or sets the load case, combination or result class read for the calculation.</summary>
		IModelItem SelectedCLCCForCalculation { get; set; }
	}
}
