namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: formats a text with three values.</summary>
	internal static class StubEditorXmlFileInvoker
	{
		internal static string UpdateDirectory(string format, string first, object second, string third)
		{
			return string.Format(format, first, second, third);
		}
	}
}
