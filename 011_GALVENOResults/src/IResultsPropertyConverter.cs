namespace GALVENO.Results
{
	/// <summary>
	/// Converts the values of a kind of result for their presentation.
	/// </summary>
	public interface IResultsPropertyConverter
	{
	}
}
