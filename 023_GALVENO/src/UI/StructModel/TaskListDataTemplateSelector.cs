/*
 * Gives SelectionItemForResults items the myListTemplate resource, looked up from the container
 * element; null items, other types or a non-FrameworkElement container get null, so WPF falls back
 * to its default template.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.StructModel.Loading;

namespace GALVENO.UI.StructModel
{
    public class TaskListDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item != null && item is SelectionItemForResults)
            {
				return element.FindResource("myListTemplate") as DataTemplate;
            }
            return null;
        }
    }
}
