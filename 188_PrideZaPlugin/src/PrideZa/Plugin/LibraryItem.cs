namespace PrideZa.Plugin
{
	/// <summary>
	/// An item of the application's library (a cross-section, material or bolt) that a link's
	/// item can be converted to.
	/// </summary>
	public class LibraryItem
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public string Category { get; set; }

		public string Standard { get; set; }

		public string Type { get; set; }

		public string Description { get; set; }

		public string GetName() => Name ?? string.Empty;

		public string GetStandard() => Standard ?? string.Empty;

		public string GetTable() => Category ?? string.Empty;
	}
}
