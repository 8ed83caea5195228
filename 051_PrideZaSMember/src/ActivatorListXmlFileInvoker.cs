using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the mode (the buckling shape) of an eigenvalue.</summary>
	internal static class ActivatorListXmlFileInvoker
	{
		internal static int UpdateDirectory(EigenValueData eigenValue)
		{
			return eigenValue.Shape;
		}
	}
}
