namespace Singletons
{
    /// <summary>
    /// Whether a number is zero within a tolerance (CI.Math's Numerical.IsZero).
    /// </summary>
    internal static partial class Sentinel110
    {
        internal static bool IsZero(double value, double tolerance)
        {
            return CI.Math.Numerical.IsZero(value, tolerance);
        }
    }
}
