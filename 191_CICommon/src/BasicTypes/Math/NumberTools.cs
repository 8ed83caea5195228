namespace CI.BasicTypes.Math
{
    /// <summary>
    /// Comparisons of real numbers within a given tolerance (those of CI.Math.Numerical).
    /// </summary>
    public static class NumberTools
    {
        /// <summary>True where the values differ by the tolerance or less.</summary>
        public static bool Is(double value, double other, double tolerance)
        {
            return CI.Math.Numerical.IsEqual(value, other, tolerance);
        }

        /// <summary>True where the value is not below the other by the tolerance or more.</summary>
        public static bool IsGreaterOrEqual(double value, double other, double tolerance)
        {
            return CI.Math.Numerical.IsGreaterOrEqual(value, other, tolerance);
        }

        /// <summary>True where the value is not above the other by the tolerance or more.</summary>
        public static bool IsLessOrEqual(double value, double other, double tolerance)
        {
            return CI.Math.Numerical.IsLesserOrEqual(value, other, tolerance);
        }
    }
}
