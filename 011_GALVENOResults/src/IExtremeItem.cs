using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace GALVENO.Results
{
	/// <summary>
	/// One candidate result of an extreme selection: the item and the combination it comes from,
	/// and which value of the result it stands for.
	/// </summary>
	public interface IExtremeItem
	{
		IModelItem ModelItem { get; }

		CombiDescription CombiDescription { get; }

		/// <summary>
		/// The index of the value in the result array, or -1 where the item stands for the whole
		/// array.
		/// </summary>
		int InxProperty { get; }
	}
}
