namespace Singletons
{
    /// <summary>
    /// The square root (Math.Sqrt).
    /// </summary>
    internal static partial class Glacier
    {
        internal static double Sqrt(double value)
        {
            return System.Math.Sqrt(value);
        }
    }
}
