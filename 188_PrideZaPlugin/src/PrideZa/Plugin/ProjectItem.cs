namespace PrideZa.Plugin
{
	/// <summary>
	/// An item of the application's project (a material or cross-section) by its id and name.
	/// </summary>
	public class ProjectItem
	{
		public int Identifier { get; set; }

		public string Name { get; set; }
	}
}
