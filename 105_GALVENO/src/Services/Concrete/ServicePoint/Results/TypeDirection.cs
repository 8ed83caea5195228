namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum TypeDirection
	{
		MainCheckDir,
		UserDir,
		SecondCheckDir,
		ConcreteStructDir,
	}
}
