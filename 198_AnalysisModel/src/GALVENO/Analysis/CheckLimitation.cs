namespace GALVENO.Analysis
{
	/// <summary>Whether a check is limited at a point: not set, limited or not limited.</summary>
	public enum CheckLimitation
	{
		None,
		Yes,
		No,
	}
}
