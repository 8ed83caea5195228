using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The loading of a substructure: its own load cases and the result classes evaluated on it.
	/// </summary>
	public interface ISubStructureLoading : IModelItem
	{
		/// <summary>Gets the load cases of the substructure.</summary>
		IList<IStructureLoadCase> LoadCases { get; }

		/// <summary>Gets the result classes of the substructure.</summary>
		IList<IResultClass> ResultClasses { get; }
	}
}
