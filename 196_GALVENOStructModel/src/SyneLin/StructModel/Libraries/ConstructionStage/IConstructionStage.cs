using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace SyneLin.StructModel.Libraries.ConstructionStage
{
	/// <summary>
	/// A construction stage of the structure: from its time on, its load cases act and its
	/// combinations are checked.
	/// </summary>
	public interface IConstructionStage : IModelItem
	{
		/// <summary>Gets or sets the description of the stage.</summary>
		string Description { get; set; }

		/// <summary>Gets or sets the kind of the stage.</summary>
		StageType Type { get; set; }

		/// <summary>Gets or sets the time of the stage, in the system's unit of time (seconds).</summary>
		double Time { get; set; }

		/// <summary>Gets or sets the age of the structure in the stage, in days.</summary>
		double Age { get; set; }

		/// <summary>Gets or sets the relative position of the structure's begin edge.</summary>
		double RelativeStrEdgeB { get; set; }

		/// <summary>Gets or sets the relative position of the structure's end edge.</summary>
		double RelativeStrEdgeE { get; set; }

		/// <summary>Gets the load cases that act from this stage on.</summary>
		IList<ILoadCase> LoadCases { get; }

		/// <summary>Gets the combinations checked in this stage.</summary>
		IList<ICombiInput> Combinations { get; }

		/// <summary>Gets the names of the load cases, for a table.</summary>
		string LoadCasesText { get; }

		/// <summary>Gets the names of the combinations, for a table.</summary>
		string CombinationsText { get; }

		/// <summary>Gets the items of the model put into the stage.</summary>
		/// <returns>The items.</returns>
		IEnumerable<IModelItem> GetConnectedItems();
	}
}
