namespace CI.ApplicationSettings.PreDesign
{
	/// <summary>
	/// What the pre-design prefers when it chooses how the parts are joined.
	/// </summary>
	public enum ManufacturingPreference
	{
		/// <summary>The way that costs the least to make.</summary>
		LowestManufacturingCost,

		/// <summary>Welded joints.</summary>
		Welded,

		/// <summary>Joints made in the shop.</summary>
		Shop,

		/// <summary>No preference.</summary>
		Independent,
	}
}
