using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the name of an eigenvalue's load case.</summary>
	internal static class DomainLayoutDirectorySerializer
	{
		internal static string UpdateDirectory(EigenValueData eigenValue)
		{
			return eigenValue.Load;
		}
	}
}
