using CI.DataModel;

namespace GALVENO.Results
{
	/// <summary>
	/// The shape of one block of results: load cases, sections and values per point, and the item
	/// they belong to.
	/// </summary>
	public interface IResultsStoringInfo
	{
		int NumCase { get; set; }

		int NumSection { get; set; }

		int NumVal { get; set; }

		IModelItem ItemStruct { get; set; }
	}
}
