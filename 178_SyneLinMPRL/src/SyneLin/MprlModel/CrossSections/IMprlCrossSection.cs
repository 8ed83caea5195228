namespace SyneLin.MprlModel.CrossSections
{
	/// <summary>
	/// A cross-section element of an MPRL table: its kind and its dimensions
	/// (an ICssDimensionAngle for angles).
	/// </summary>
	public interface IMprlCrossSection : IMprlElement
	{
		CssType CrossSectionType { get; }

		object Dimension { get; }
	}
}
