namespace GALVENO.UI.Common.HtmlProtocol.Helpers
{
	/// <summary>
	/// <see cref="ProtocolHelpersCs.WriteSubscriptValue"/> in the extension form ("A".WriteSubscriptValue("c")).
	/// It stands apart because files that import ProtocolHelpersCs with "using static" call it by its
	/// simple name, which C# does not allow for an extension method.
	/// </summary>
	public static class ProtocolHelpersCsExtensions
	{
		public static string WriteSubscriptValue(this string value, string subscript)
		{
			return ProtocolHelpersCs.WriteSubscriptValue(value, subscript);
		}
	}
}
