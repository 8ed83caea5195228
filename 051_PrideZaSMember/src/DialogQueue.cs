namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: joins three texts.</summary>
	internal static class DialogQueue
	{
		internal static string UpdateDirectory(string first, string second, string third)
		{
			return string.Concat(first, second, third);
		}
	}
}
