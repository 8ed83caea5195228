/*
 * Code-behind for a user control that only loads its XAML and subscribes a DataContextChanged
 * handler whose body is empty.
 */
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonNonePresenter : UserControl
    {
        public TendonNonePresenter()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
