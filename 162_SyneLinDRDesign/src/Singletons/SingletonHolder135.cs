namespace Singletons
{
    /// <summary>
    /// The smaller of two numbers (Math.Min).
    /// </summary>
    internal static partial class SingletonHolder135
    {
        internal static double Min(double a, double b)
        {
            return System.Math.Min(a, b);
        }
    }
}
