namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The DRD editor's tolerant zero test of a stored value (a zero scale reads as unset), with
	/// the suite's default tolerance (<see cref="CI.Math.Numerical"/>).
	/// </summary>
	public static class DoubleExtensions
	{
		public static bool IsZero(this double value) => CI.Math.Numerical.IsZero(value);
	}
}
