namespace SyneLin.MprlModel.PlateThickness
{
	/// <summary>
	/// A steel plate of the MPRL plate tables: its name and its thickness [m].
	/// </summary>
	public interface ISteelPlateThickness : IMprlElement
	{
		double Thickness { get; }
	}
}
