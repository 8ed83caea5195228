namespace GALVENO.Results
{
	/// <summary>
	/// The standard names of the results that the readers share; the readers import it (as SRN) and name
	/// none of its members yet.
	/// </summary>
	public static class StdResultsNames
	{
	}
}
