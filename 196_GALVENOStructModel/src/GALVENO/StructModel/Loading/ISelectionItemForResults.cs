using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// An item the results are shown for: a load case, a combination or a result class.
	/// </summary>
	public interface ISelectionItemForResults : IModelItem
	{
		/// <summary>Gets or sets the load case or combination whose results are selected.</summary>
		IModelItem LoadItem { get; set; }
	}
}
