/*
 * Grid control that only loads its XAML-defined content; its Loaded handler does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class StirrupInputDataGrid : Grid
    {
        public StirrupInputDataGrid()
        {
            InitializeComponent();
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
