namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// How the ends of the reinforcement bars are drawn.
	/// </summary>
	public enum BarEndsDrawingType
	{
		/// <summary>Every bar end is drawn.</summary>
		AllBarEndDrawing,

		/// <summary>The bar ends are drawn in detail (bill of material).</summary>
		Detail,
	}
}
