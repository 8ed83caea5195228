/*
 * Template selector used for its side effect. For an operation command that has a nonconformity
 * list, it sets the container's tooltip to a stack of text lines, one per nonconformity. It
 * returns null in every case.
 */
namespace ConModeler.ConnectionPlugIn
{
    using System.Windows;
    using System.Windows.Controls;

    using SyneLin.Connections.NonConformity;

    public class OperationTemplateSelector : DataTemplateSelector
    {
        public OperationTemplateSelector()
        {
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            OpCommandVM commandVm = item as OpCommandVM;

            if (commandVm != null && commandVm.Nonconformity != null)
            {
                StackPanel stackPanel = new StackPanel();
                foreach (var nc in commandVm.Nonconformity)
                {
                    // Each line shows the details, or the description when the details are null or
                    // empty.
                    stackPanel.Children.Add(new TextBlock() { Text = string.IsNullOrEmpty(nc.Details) ? nc.Description : nc.Details });
                }

                element.ToolTip = stackPanel;
            }

            return null;
        }
    }
}
