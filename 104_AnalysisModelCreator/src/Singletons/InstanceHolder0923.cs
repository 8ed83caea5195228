using CI.Math;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): whether a value is less than a limit, within a tolerance.</summary>
	internal static class InstanceHolder0923
	{
		internal static bool Evaluate(double value, double limit, double tolerance)
		{
			return value.IsLesser(limit, tolerance);
		}
	}
}
