using System.Collections.Generic;
using PrideZa.Structure.Presentation.ResultsData;
using SyneLin.Connections.Structure;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the names of the model's load cases, by id.</summary>
	internal static class ResourceEditorXmlFileInvoker
	{
		internal static IDictionary<int, string> UpdateDirectory(ISteelStructureModel model)
		{
			return ResultsDataHelper.GetLoadCasesNames(model);
		}
	}
}
