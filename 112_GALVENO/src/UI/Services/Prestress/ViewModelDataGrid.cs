/*
 * Base data grid that handles the model item changed routed event raised inside it and pushes the
 * binding's current target value back to its source.
 */
using System.Windows.Controls;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Prestress
{
    public class ViewModelDataGrid<T> : DataGrid
    {
        public ViewModelDataGrid()
        {
            this.AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(this.OnModelItemChanged));
        }

        private void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            // Bindings whose data item is not a T are left untouched.
            if (e.BindingExpression.DataItem is T)
                e.BindingExpression.UpdateSource();
        }
    }
}
