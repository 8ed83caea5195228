/*
 * Two separate shared instances, each created once when the class is initialized.
 */
namespace Singletons
{
    internal sealed class BarPointsAccessor
    {
        protected internal static readonly BarPointsAccessor Primary = new BarPointsAccessor();
        internal static readonly BarPointsAccessor Secondary = new BarPointsAccessor();
    }

}
