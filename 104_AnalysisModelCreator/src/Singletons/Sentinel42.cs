using CI.Math;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): whether two values are equal within a tolerance.</summary>
	internal static class Sentinel42
	{
		internal static bool Evaluate(double value, double other, double tolerance)
		{
			return value.IsEqual(other, tolerance);
		}
	}
}
