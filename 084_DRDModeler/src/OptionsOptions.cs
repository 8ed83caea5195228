/*
 * Two sealed classes with no instance members; each keeps one static readonly self-typed field at
 * null.
 */
namespace DRDModeler
{
    using System.Windows;

    internal sealed class OptionsOptionsActionDesigner
    {
        protected internal static readonly OptionsOptionsActionDesigner lastNode;
    }

    internal sealed class OptionsOptionsContextStack
    {
        internal static readonly OptionsOptionsContextStack lastNode;
    }
}
