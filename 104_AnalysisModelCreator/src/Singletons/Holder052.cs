namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): a power (the parabola's term).</summary>
	internal static class Holder052
	{
		internal static double Evaluate(double value, double exponent)
		{
			return System.Math.Pow(value, exponent);
		}
	}
}
