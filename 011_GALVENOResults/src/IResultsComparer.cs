namespace GALVENO.Results
{
	/// <summary>
	/// Compares two results for the extreme selection; each result is the value object of its
	/// extreme item, read at the item's InxProperty.
	/// </summary>
	public interface IResultsComparer
	{
		bool IsBigger(IExtremeItem item1, object value1, IExtremeItem item2, object value2);

		bool IsSmaller(IExtremeItem item1, object value1, IExtremeItem item2, object value2);
	}
}
