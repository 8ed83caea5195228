namespace GALVENO.Results
{
	/// <summary>
	/// How a value is summed into a drawn result: mpMaxMin adds it, mpMinMax subtracts it.
	/// </summary>
	public enum TypeMupltiple
	{
		mpMaxMin,
		mpMinMax
	}
}
