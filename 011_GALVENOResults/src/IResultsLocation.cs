namespace GALVENO.Results
{
	/// <summary>
	/// Where a solver keeps its results of one or more kinds, relative to the project, and how they
	/// are cleared.
	/// </summary>
	public interface IResultsLocation
	{
		string RelativeResultLocation { get; }

		void DeleteResults(string projectLocation);
	}
}
