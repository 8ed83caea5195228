namespace GALVENO.StructModel.Loading
{
	/// <summary>What an item of a combination takes in: a load case or another combination.</summary>
	public enum CombiItemType
	{
		/// <summary>A load case.</summary>
		LoadCase,

		/// <summary>Another combination.</summary>
		Combination,

		/// <summary>Another combination (the same as <see cref="Combination"/>).</summary>
		Combi = Combination,
	}
}
