/*
 * Code-behind for a ViewModelDataGrid whose item type is LoadBalancingViewModel; the constructor
 * loads the XAML layout and subscribes to DataContext changes.
 */
using System.Windows;

namespace GALVENO.UI.Services.Prestress.Presenters
{
	public partial class LoadBalancingControl : ViewModelDataGrid<LoadBalancingViewModel>
    {
		public LoadBalancingControl ()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
