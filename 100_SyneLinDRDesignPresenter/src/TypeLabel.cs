namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// What the labels of the section results show.
	/// </summary>
	public enum TypeLabel
	{
		/// <summary>The result's value.</summary>
		Value,
	}
}
