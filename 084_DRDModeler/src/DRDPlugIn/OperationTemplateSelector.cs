/*
 * Attaches a tooltip that lists the non-conformity issue descriptions to the container of a
 * supported view-model item, as a side effect of template selection. It always returns null, so
 * the default template is used for every item.
 */
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public class OperationTemplateSelector : DataTemplateSelector
    {
        public OperationTemplateSelector()
        {
        }
        public DataTemplate BasicView { get; set; }
        public DataTemplate ToolTipView { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The container must be a FrameworkElement whenever the item has a non-null issue
            // list, because the tooltip is set on it below without a null check.
            var elementContainer = container as FrameworkElement;
            System.Collections.Generic.List<GALVENO.Services.NonConformity.INonConformityIssue> operation = null;
            if (item is GeomVM)
                operation = ((GeomVM)item).NonConformityIssueList;
            else if (item is CalcCaseDataVM)
                operation = ((CalcCaseDataVM)item).NonConformityIssueList;
            else if (item is LoadImpulseDataVM)
                operation = ((LoadImpulseDataVM)item).NonConformityIssueList;
            else if (item is InternalForcesDataVM)
                operation = ((InternalForcesDataVM)item).NonConformityIssueList;
            else if (item is SyneLin.WsBase.Controls.Di.Reinfor.ReinforVM)
                operation = ((SyneLin.WsBase.Controls.Di.Reinfor.ReinforVM)item).NonConformityIssueList;
            if (operation != null)
            {
                // The panel gets one TextBlock per issue, in list order; an empty list still sets
                // an empty panel as the tooltip.
                System.Windows.Controls.StackPanel stackpanel = new System.Windows.Controls.StackPanel();
                foreach (var n in operation)
                {
                    stackpanel.Children.Add(new TextBlock() { Text = n.Description });
                }
                elementContainer.ToolTip = stackpanel;
            }

            return null;
        }
    }
}
