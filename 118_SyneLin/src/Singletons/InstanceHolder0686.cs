namespace Singletons
{
    /// <summary>
    /// Whether a value is greater than or equal to another within a tolerance.
    /// </summary>
    internal static class InstanceHolder0686
    {
        internal static bool IsGreaterOrEqual(double value, double other, double tolerance)
        {
            return CI.Math.Numerical.IsGreaterOrEqual(value, other, tolerance);
        }
    }
}
