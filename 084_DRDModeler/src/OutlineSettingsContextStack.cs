/*
 * Sealed class holding only a static readonly field that reads as null.
 */
namespace DRDModeler
{
    internal sealed class OutlineSettingsContextStack
    {
        protected internal static readonly OutlineSettingsContextStack lastNode;
    }
}
