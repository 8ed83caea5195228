namespace PrideZa
{
	/// <summary>
	/// Where an open project lives on disk; TempDir is its working copy, removed on close when the
	/// project asks for it.
	/// </summary>
	public class ProjectLocationInfo
	{
		public string TempDir { get; set; }
	}
}
