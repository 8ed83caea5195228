namespace GALVENO.Results
{
	/// <summary>
	/// Which extreme of a result is kept: the biggest, the smallest or the one of the biggest magnitude.
	/// </summary>
	public enum TypeExtremeMinMax
	{
		Maximum,
		Minimum,
		Absolute
	}
}
