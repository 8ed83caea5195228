namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives a text of the report (a heading, caption or explanation); it takes nothing, and what it stands for is in no file, so it gives no text.</summary>
	internal static class AspectOptionsDirectorySerializer
	{
		internal static string UpdateDirectory()
		{
			return null;
		}
	}
}
