/*
 * Code-behind for the loads view. It shows the internal forces, percentage forces and load balance
 * of whichever load effect is current in its TaskLoadsVM. It listens to the view model's
 * Loads.PropertyChanged only while the view is loaded and moves that subscription when DataContext
 * changes. When ActualId changes, it rebinds the grids and passes the new current load case to the
 * owner.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Controls;
using SyneLin.WsBase;
using System.ComponentModel;
using System.Windows;
using Telerik.Windows.Controls.GridView;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for LoadsView.xaml
    /// </summary>
    public partial class LoadsView
    {
        /// <summary>
        /// The DataContext as TaskLoadsVM; it is null when the DataContext is of another type.
        /// </summary>
        TaskLoadsVM myVM;

        public LoadsView()
        {
            // Subscribed before InitializeComponent, so a DataContext set while the XAML loads
            // still updates myVM.
            DataContextChanged += LoadsView_DataContextChanged;
            InitializeComponent();

            Loaded += MatrixView_Loaded;
            Unloaded += MatrixView_Unloaded;


            TelerikHelpers.DefaultGridViewSkin(internalForcesGrid);

            // Editing is enabled only when the custom UI mode allows load editing.
            this.IsEnabled = SharedAppData.IsCustomUIMode(SharedAppData.ECustomUIMode.CM_IS_ALLOWED_ENEDIT_LOADS);

            TelerikHelpers.DefaultGridViewSkin(internalForcesGridPercentage);
        }
  
        private void LoadsView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The subscription moves from the old view model to the new one only while the view is
            // loaded; before that, MatrixView_Loaded makes the first subscription.
            if (bLoaded && myVM != null)
                myVM.Loads.PropertyChanged -= new PropertyChangedEventHandler(Loads_PropertyChanged);
            myVM = e.NewValue as TaskLoadsVM;
            if (bLoaded && myVM != null)
                myVM.Loads.PropertyChanged += new PropertyChangedEventHandler(Loads_PropertyChanged);
        }

        /// <summary>
        /// True between Loaded and Unloaded; it stops a repeated Loaded event from subscribing
        /// twice.
        /// </summary>
        private bool bLoaded = false;

        private void MatrixView_Loaded(object sender, RoutedEventArgs e)
        {
            if (!bLoaded)
            {
                myVM.Loads.PropertyChanged += new PropertyChangedEventHandler(Loads_PropertyChanged);
                UpdateInternalForcesGrid(myVM.Loads.ActualItem);
                // Refreshes the action command's enabled state once the view has shown the current
                // load effect.
                myVM.ActionCommand.RaiseCanExecuteChanged();
                bLoaded = true;
            }
        }

        private void Loads_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ActualId")
            {
                LoadEffectDataVM le = myVM.Loads.ActualItem;
                UpdateInternalForcesGrid(le);
                // Passes the new current load effect to the owner so the current load case stays
                // in step with the grid selection.
                myVM.Owner.ActualItemLoadCase = le;
            }
        }

        private void MatrixView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (bLoaded)
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method.
                myVM.Loads.PropertyChanged -= new PropertyChangedEventHandler(Loads_PropertyChanged);
                bLoaded = false;
            }
        }
        
        private void UpdateInternalForcesGrid(LoadEffectDataVM currentMatrix)
        {
            if (currentMatrix != null)
            {
                internalForcesGrid.DiViewModelList = currentMatrix.InternalForces;
                internalForcesGridPercentage.DiViewModelList = currentMatrix.InternalForcesPercentage;
                // bind balance table to loadeffect
                this.loadBalanceTable.DataContext = currentMatrix;
                // Each TextBlock column header keeps the path of its existing binding but gets
                // this load effect as its explicit source. For example, a header bound to NHeader
                // is rebound to currentMatrix.NHeader.
                foreach (var col in loadBalanceTable.Columns)
                {
                    if (col.Header is System.Windows.Controls.TextBlock )
                    {
                        System.Windows.Controls.TextBlock tbCol = col.Header as System.Windows.Controls.TextBlock;

                        string columnName = (tbCol.GetBindingExpression(System.Windows.Controls.TextBlock.TextProperty)
                            .ParentBinding.Path.Path);

                        System.Windows.Data.Binding bindingName = new System.Windows.Data.Binding(columnName);
                        bindingName.Source = currentMatrix;
                        tbCol.SetBinding(System.Windows.Controls.TextBlock.TextProperty, bindingName);
                    }
                }
            }
            else
            {
                // With no current load effect, both grids and the balance table are cleared.
                internalForcesGrid.DiViewModelList = null;
                internalForcesGridPercentage.DiViewModelList = null;
                this.loadBalanceTable.DataContext = null;
            }
        }
    }
}
