namespace PrideZa
{
	using System.IO;

	/// <summary>
	/// Where an open project lives on disk: Root is its folder, TempDir its working copy, removed
	/// on close when the project asks for it.
	/// </summary>
	public class ProjectLocationInfo
	{
		/// <summary>The file of the library entities that the check applications share.</summary>
		public const string LibEntReposFileName = "LibEntities.lbe";

		public string Root { get; set; }

		public string TempDir { get; set; }

		public string TempLibEntReposFile() => Path.Combine(TempDir ?? Root, LibEntReposFileName);
	}
}
