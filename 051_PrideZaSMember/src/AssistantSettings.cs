namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: joins four texts.</summary>
	internal static class AssistantSettings
	{
		internal static string UpdateDirectory(string first, string second, string third, string fourth)
		{
			return string.Concat(first, second, third, fourth);
		}
	}
}
