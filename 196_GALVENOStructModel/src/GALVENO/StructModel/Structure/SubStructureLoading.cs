using System;
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The loading of a substructure: its load cases and result classes.
	/// </summary>
	[Serializable]
	public class SubStructureLoading : ElementBase, ISubStructureLoading
	{
		/// <inheritdoc/>
		public IList<IStructureLoadCase> LoadCases { get; } = new List<IStructureLoadCase>();

		/// <inheritdoc/>
		public IList<IResultClass> ResultClasses { get; } = new List<IResultClass>();
	}
}
