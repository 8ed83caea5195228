using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the geometrically and materially nonlinear analysis's (GMNIA) results of the check results.</summary>
	internal static class FunctionDesignerXmlFileInvoker
	{
		internal static PlasticityAnalysisResults UpdateDirectory(SMemberCheckResults checkResults)
		{
			return checkResults.GMNIA;
		}
	}
}
