using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A class of results: the load cases and combinations whose extremes are evaluated together.
	/// </summary>
	public interface IResultClass : IModelItem
	{
		/// <summary>Gets or sets the description of the class.</summary>
		string Description { get; set; }

		/// <summary>Gets the load cases, combinations and classes the class takes its results from.</summary>
		System.Collections.Generic.IList<ISelectionItemForResults> Items { get; }
	}
}
