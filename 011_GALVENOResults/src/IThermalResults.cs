namespace GALVENO.Results
{
	/// <summary>
	/// The results of a thermal (fire) analysis that a nonlinear analysis model is built with.
	/// </summary>
	public interface IThermalResults
	{
	}
}
