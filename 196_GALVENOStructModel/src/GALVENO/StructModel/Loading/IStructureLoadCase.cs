using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load case of a substructure: a load case of the model (110's StructureLoadingBuilder hands
	/// it on as one), with the check it is meant for.
	/// </summary>
	public interface IStructureLoadCase : ILoadCase
	{
		/// <summary>Gets or sets the check the load case is meant for.</summary>
		Types.LoadCaseCheckType CheckType { get; set; }
	}
}
