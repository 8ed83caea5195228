namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// How the loads that are not current are drawn.
	/// </summary>
	public enum NonActualLoadDrawingType
	{
		/// <summary>As loads.</summary>
		Loads,

		/// <summary>As forces.</summary>
		Forces,

		/// <summary>As forces drawn with solid lines.</summary>
		Forces_SolidLines,

		/// <summary>In 2D, as the picture gallery draws them.</summary>
		drt2D,
	}
}
