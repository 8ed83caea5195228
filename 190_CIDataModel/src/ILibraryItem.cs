namespace CI.DataModel
{
	/// <summary>
	/// An item taken from the material and section library, by its library name.
	/// </summary>
	public interface ILibraryItem
	{
		string Name { get; }

		LibraryItemFlags Flags { get; }

		/// <summary>Gets or sets the item's flags (those that <see cref="Flags"/> reads).</summary>
		LibraryItemFlags LibraryItemFlags { get; set; }
	}
}
