using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// One item of a combination: a load case with its coefficient.
	/// </summary>
	public interface ICombiItem : IModelItem
	{
		/// <summary>Gets or sets the load case.</summary>
		ILoadCase LoadCase { get; set; }

		/// <summary>Gets or sets the coefficient of the load case.</summary>
		double Coeff { get; set; }

		/// <summary>Gets or sets the combination the item takes in, where it takes in no load case.</summary>
		ICombiInput Combination { get; set; }

		/// <summary>Gets whether the item takes in a load case or another combination.</summary>
		CombiItemType CombiItemTypeData { get; }
	}
}
