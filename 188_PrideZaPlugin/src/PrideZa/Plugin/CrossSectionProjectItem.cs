namespace PrideZa.Plugin
{
	/// <summary>
	/// A cross-section of the application's project with the material of its first component.
	/// </summary>
	public class CrossSectionProjectItem : ProjectItem
	{
		public int MaterialIdentifier { get; set; }

		public string MaterialName { get; set; }
	}
}
