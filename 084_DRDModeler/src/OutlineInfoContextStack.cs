/*
 * Sealed class with one static readonly self-typed field that stays null.
 */
namespace DRDModeler
{
    using System.Windows.Controls;

    internal sealed class OutlineInfoContextStack
    {
        protected internal static readonly OutlineInfoContextStack lastNode;
    }
}
