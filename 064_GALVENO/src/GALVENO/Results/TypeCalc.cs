namespace GALVENO.Results
{
	/// <summary>
	/// The kind of calculation whose result files are read; the number is the one the result files' names
	/// carry (Type101, Type112, ...).
	/// </summary>
	public enum TypeCalc : long
	{
		Nonlinear = 101,
		Quality = 102,
		LinearStatics = 112,
		ModalAnalyse = 113,
		BucklingAnalyse = 116,
		FindForm = 117,
	}
}
