using CI.Math;

namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// Comparisons of real numbers within a tolerance, as the model presenter's grid and dimension
    /// drawing calls them (less, less or equal, greater, greater or equal, equal); they are
    /// <see cref="Numerical"/>'s.
    /// </summary>
    public static class ICommon
    {
        public static bool LT(double value, double other, double tolerance) => Numerical.IsLesser(value, other, tolerance);

        public static bool LE(double value, double other, double tolerance) => Numerical.IsLesserOrEqual(value, other, tolerance);

        public static bool GT(double value, double other, double tolerance) => Numerical.IsGreater(value, other, tolerance);

        public static bool GE(double value, double other, double tolerance) => Numerical.IsGreaterOrEqual(value, other, tolerance);

        public static bool EQ(double value, double other, double tolerance) => Numerical.IsEqual(value, other, tolerance);
    }
}
