namespace GALVENO.Results
{
	/// <summary>
	/// Gives the analysis results of the 1D members to a member check's calc data.
	/// </summary>
	public interface IFemResultProvider1D
	{
	}
}
