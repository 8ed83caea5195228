using PrideZa.ReportTools;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: writes a column's header with its special characters encoded for the report.</summary>
	internal static class MenuInvokerDirectorySerializer
	{
		internal static string UpdateDirectory(string text)
		{
			return ProtocolHelpers.EncodeSpecialCharacters(text);
		}
	}
}
