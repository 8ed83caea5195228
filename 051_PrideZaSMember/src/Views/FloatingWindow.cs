namespace PrideZa.SMember.Views
{
	/// <summary>
	/// The floating panels of the member app's content view; the ribbon's tabs say which of them
	/// are shown (0, 1 and 2 in this order).
	/// </summary>
	public enum FloatingWindow
	{
		ModelItems,
		ProjectInfo,
		ResultsColorSpectrum,
	}
}
