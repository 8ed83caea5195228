namespace SyneLin.MprlModel.SteelStrands
{
	/// <summary>
	/// A prestressing steel strand of the MPRL library's EN tables (the library client shows it as it is).
	/// </summary>
	public interface IMprlSteelStrandsECEN : IMprlElement
	{
	}
}
