namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Cement class of EN 1992-1-1 3.1.2(6): slow (S), normal (N) or rapid (R) hardening.
	/// </summary>
	public enum ConcCementClass
	{
		S,
		N,
		R,
	}
}
