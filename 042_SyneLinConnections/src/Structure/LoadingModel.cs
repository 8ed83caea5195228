using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace SyneLin.Connections.Structure
{
	/// <summary>
	/// The loading of a steel member model: its load cases (110's StructureLoadingBuilder makes it).
	/// </summary>
	public class LoadingModel : ILoadingModel
	{
		public List<ILoadCase> LoadCases { get; set; }
	}
}
