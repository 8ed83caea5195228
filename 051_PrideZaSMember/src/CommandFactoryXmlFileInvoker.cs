using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.Types;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the limit state that a load case is checked in.</summary>
	internal static class CommandFactoryXmlFileInvoker
	{
		internal static LoadCaseCheckType UpdateDirectory(IStructureLoadCase loadCase)
		{
			return loadCase.CheckType;
		}
	}
}
