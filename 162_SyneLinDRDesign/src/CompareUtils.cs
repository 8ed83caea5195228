namespace SyneLin.DRDesign
{
    /// <summary>
    /// Comparisons of real numbers within a tolerance, as the material diagrams check their
    /// parameters (CI.Math's numerical comparisons).
    /// </summary>
    public static class CompareUtils
    {
        /// <summary>True where the values differ by the tolerance or less.</summary>
        public static bool IsEqual(double value, double other, double tolerance)
        {
            return CI.Math.Numerical.IsEqual(value, other, tolerance);
        }

        /// <summary>True where the value falls short of the other by the tolerance at least.</summary>
        public static bool IsLess(double value, double other, double tolerance)
        {
            return CI.Math.Numerical.IsLesser(value, other, tolerance);
        }

        /// <summary>True where the value does not exceed the other by the tolerance or more.</summary>
        public static bool IsLessOrEqual(double value, double other, double tolerance)
        {
            return CI.Math.Numerical.IsLesserOrEqual(value, other, tolerance);
        }

        /// <summary>True where the value does not fall short of the other by the tolerance or more.</summary>
        public static bool IsGreaterOrEqual(double value, double other, double tolerance)
        {
            return CI.Math.Numerical.IsGreaterOrEqual(value, other, tolerance);
        }
    }
}
