namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum CalculatedDirection
	{
		My,
		Z,
		Y,
		all,
		Positive,
		Negative,
	}
}
