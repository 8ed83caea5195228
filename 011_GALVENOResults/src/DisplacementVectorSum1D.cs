namespace GALVENO.Results
{
	/// <summary>
	/// The component of a 1D member's displacement that a results drawing shows.
	/// </summary>
	public enum DisplacementVectorSum1D
	{
		X,
		Y,
		Z,
	}
}
