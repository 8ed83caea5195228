namespace Singletons
{
    /// <summary>
    /// Whether two numbers are equal within a tolerance (CI.Math's Numerical.IsEqual).
    /// </summary>
    internal static partial class SingletonHolder1352
    {
        internal static bool IsEqual(double value, double other, double tolerance)
        {
            return CI.Math.Numerical.IsEqual(value, other, tolerance);
        }
    }
}
