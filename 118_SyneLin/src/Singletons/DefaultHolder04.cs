namespace Singletons
{
    /// <summary>
    /// Whether a value is less than or equal to another within a tolerance.
    /// </summary>
    internal static class DefaultHolder04
    {
        internal static bool IsLessOrEqual(double value, double other, double tolerance)
        {
            return CI.Math.Numerical.IsLesserOrEqual(value, other, tolerance);
        }
    }
}
