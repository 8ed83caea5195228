/*
 * Picks a row style from an item's non-conformity issues. For the five supported view-model types
 * it reads NonConformityIssueList and chooses between the two styles set as properties. For any
 * other item, or when the list is null, it returns null and the default style applies.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public class OperationStyleSelector : StyleSelector
    {
        public OperationStyleSelector()
        {
        }

        public override Style SelectStyle(object item, DependencyObject container)
        {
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
                // Any Error or Warning issue gives FailureStyle, while a list with only other
                // severities, or an empty list, gives WarningStyle.
                if (operation.Any(n => n.Severity == GALVENO.Services.NonConformity.NonConformitySeverity.Error || n.Severity == GALVENO.Services.NonConformity.NonConformitySeverity.Warning))
                    return FailureStyle;
                else
                    return WarningStyle;
            }

            return null;
        }

        public Style FailureStyle { get; set; }
        public Style WarningStyle { get; set; }
    }
}
