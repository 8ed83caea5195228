/*
 * Sealed class; neither of its two static readonly self-typed fields is assigned, so both stay
 * null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorTableResourceContext
    {
        internal static readonly ActivatorTableResourceContext lineSet;

        protected internal static readonly ActivatorTableResourceContext containerEnabled;
    }
}
