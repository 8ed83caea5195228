using GALVENO.StructModel.Loading;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives an imperfection's amplitude.</summary>
	internal static class FileDesignerDirectorySerializer
	{
		internal static double UpdateDirectory(IImperfectionValue value)
		{
			return value.Val;
		}
	}
}
