namespace SyneLin.MprlModel
{
	/// <summary>
	/// The kind of an MPRL cross-section.
	/// </summary>
	public enum CssType
	{
		AnleGeneral,
	}
}
