using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the materially nonlinear analysis's (MNA) results of the check results.</summary>
	internal static class AssemblyManagerXmlFileInvoker
	{
		internal static PlasticityAnalysisResults UpdateDirectory(SMemberCheckResults checkResults)
		{
			return checkResults.MNA;
		}
	}
}
