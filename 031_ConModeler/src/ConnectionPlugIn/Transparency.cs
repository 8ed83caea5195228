namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// How transparent the 3D scene of a connection draws its items. The scene and the picture gallery name
	/// the two plain ways also Opaque and Transparency.
	/// </summary>
	public enum Transparency
	{
		/// <summary>Every item solid.</summary>
		AllSolid,

		/// <summary>Every item transparent.</summary>
		AllTransparent,

		/// <summary>The items that are not current drawn as ghosts.</summary>
		Ghost,

		/// <summary>The items that are not current drawn as ghosts with their edges.</summary>
		GhostAndLines,

		/// <summary>Every item solid.</summary>
		Opaque = AllSolid,

		/// <summary>Every item transparent.</summary>
		Transparency = AllTransparent,
	}
}
