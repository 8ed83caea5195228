using CI.DataModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;
using PrideZa.Store;
using PrideZa.Store.States;
using GALVENO.StructModel.Structure;

namespace PrideZa.Store.States
{
	/// <summary>
	/// SubStructure result.
	/// </summary>
	public enum SubStructureResult
	{
		/// <summary>
		/// Not calculated yet.
		/// </summary>
		NotCalcuated,
		/// <summary>
		/// Calculated.
		/// </summary>
		Calculated,
		/// <summary>
		/// Failed.
		/// </summary>
		Failed
	}
}
