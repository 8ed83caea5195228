using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the load case of an eigenvalue.</summary>
	internal static class XmlFileFactoryXmlFileInvoker
	{
		internal static int UpdateDirectory(EigenValueData eigenValue)
		{
			return eigenValue.LoadId;
		}
	}
}
