using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The load evaluation of the results settings: what the results are read for.
	/// </summary>
	public class TypeLoadEvaluation : ITypeLoadEvaluation
	{
		/// <inheritdoc />
		public IModelItem SelectedCLCCForCalculation { get; set; }
	}
}
