using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the load case of a plate's result.</summary>
	internal static class FormOptionsXmlFileInvoker
	{
		internal static int UpdateDirectory(PlateResultData plate)
		{
			return plate.LoadCaseId;
		}
	}
}
