using System.Windows;
using System.Windows.Data;

namespace DRDModeler
{
    /// <summary>A holder of the DRD modeler's navigator: binds an element's property to a path of its data context.</summary>
    internal static class QueueCollection
    {
        internal static BindingExpressionBase QuotePlugin(FrameworkElement element, DependencyProperty property, string path)
        {
            return element.SetBinding(property, new Binding(path));
        }
    }
}
