namespace SyneLin.MprlModel
{
	/// <summary>
	/// Narrows a search in the MPRL tables.
	/// </summary>
	public interface IMprlFilter
	{
	}
}
