namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The surface of a slab or wall, or the layer of its reinforcement, a result is given for.
	/// </summary>
	public enum LayerResultType
	{
		/// <summary>The upper surface (positive local z).</summary>
		Up,

		/// <summary>The lower surface.</summary>
		Lo,

		// The names the surface converter uses for the two above.
		Upper = Up,
		Lower = Lo,
	}
}
