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

		/// <summary>
		/// The item's id under the name the links that read the library themselves give it.
		/// </summary>
		public string Identifier { get => Id; set => Id = value; }

		/// <summary>
		/// The item's table (<see cref="Category"/>) under the name those links give it.
		/// </summary>
		public string Group { get => Category; set => Category = value; }

		public string GetName() => Name ?? string.Empty;

		public string GetStandard() => Standard ?? string.Empty;

		public string GetTable() => Category ?? string.Empty;
	}
}
