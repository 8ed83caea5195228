using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: writes a symbol with its subscript.</summary>
	internal static class FileFactoryDirectorySerializer
	{
		internal static string UpdateDirectory(string value, string subscript)
		{
			return ProtocolHelpersCs.WriteSubscriptValue(value, subscript);
		}
	}
}
