using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the critical factor of an eigenvalue.</summary>
	internal static class SymbolProviderDirectorySerializer
	{
		internal static double UpdateDirectory(EigenValueData eigenValue)
		{
			return eigenValue.Factor;
		}
	}
}
