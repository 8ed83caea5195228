/*
 * Code-behind for a user control that only loads its XAML layout, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn.View
{
    /// <summary>
    /// Interaction logic for SelectBitmapPGItem.xaml
    /// </summary>
    public partial class SelectBitmapPGItem : UserControl
    {
        public SelectBitmapPGItem()
        {
            InitializeComponent();
        }
    }
}
