/*
 * Two sealed classes, each holding just a static readonly field of its own type; no code here
 * assigns either field, so both are null.
 */
namespace DRDModeler
{
    using System.Windows;

    internal sealed class OptionsInvokerActionDesigner
    {
        protected internal static readonly OptionsInvokerActionDesigner lastNode;
    }

    internal sealed class OptionsInvokerContextStack
    {
        protected internal static readonly OptionsInvokerContextStack lastNode;
    }
}
