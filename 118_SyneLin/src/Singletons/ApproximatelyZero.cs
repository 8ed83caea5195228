namespace Singletons
{
    /// <summary>
    /// Whether two values are equal within a tolerance.
    /// </summary>
    internal static class ApproximatelyZero
    {
        internal static bool IsEqual(double value, double other, double tolerance)
        {
            return CI.Math.Numerical.IsEqual(value, other, tolerance);
        }
    }
}
