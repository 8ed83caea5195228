namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the file of the results' picture (what it reads is in no file, so it gives nothing).</summary>
	internal static class DockingPaneSiteDirectorySerializer
	{
		internal static string UpdateDirectory(object picture)
		{
			return null;
		}
	}
}
