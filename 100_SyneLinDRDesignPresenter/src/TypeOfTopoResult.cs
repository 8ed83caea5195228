namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// Which result of the topology optimisation a scene draws.
	/// </summary>
	public enum TypeOfTopoResult
	{
		/// <summary>The result of the current case.</summary>
		Current,

		/// <summary>The envelope of the cases.</summary>
		Envelope,

		/// <summary>The compression paths only.</summary>
		Compression,

		/// <summary>The tension paths only.</summary>
		Tension,

		/// <summary>The maximum.</summary>
		Max,

		/// <summary>The minimum.</summary>
		Min,

		/// <summary>The largest absolute value.</summary>
		Absolute,

		/// <summary>Both the minimum and the maximum.</summary>
		Both,
	}
}
