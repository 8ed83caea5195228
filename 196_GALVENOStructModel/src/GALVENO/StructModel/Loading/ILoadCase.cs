using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load case of the structural model, in a load group.
	/// </summary>
	public interface ILoadCase : IModelItem
	{
		/// <summary>Gets or sets the description of the load case.</summary>
		string Description { get; set; }

		/// <summary>Gets or sets the load group the case belongs to.</summary>
		ILoadGroup LoadGroup { get; set; }
	}
}
