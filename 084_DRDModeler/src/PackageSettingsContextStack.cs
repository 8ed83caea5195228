/*
 * Sealed class with an internal static readonly self-typed field that holds null.
 */
namespace DRDModeler
{
    internal sealed class PackageSettingsContextStack
    {
        internal static readonly PackageSettingsContextStack lastNode;
    }
}
