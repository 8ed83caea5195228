/*
 * Style selector that gives an operation command row FailureStyle whenever its view model has a
 * nonconformity list, even an empty one, and otherwise returns null.
 */
namespace ConModeler.ConnectionPlugIn
{
    using System.Windows;
    using System.Windows.Controls;

    using SyneLin.Connections.NonConformity;

    public class OperationStyleSelector : StyleSelector
    {
        public Style FailureStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            OpCommandVM commandVM = item as OpCommandVM;
            if (commandVM != null && commandVM.Nonconformity != null)
            {
                return this.FailureStyle;
            }

            return null;
        }
    }
}
