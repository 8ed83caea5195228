/*
 * Code-behind for a property-grid editor user control whose only code is the constructor loading
 * its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using ConModeler.ConnectionPlugIn;
using PrideZa.SMember.ViewModels.PropertyGrid;

namespace PrideZa.SMember.Views.PropertyGrid
{
    /// <summary>
    /// Interaction logic for SelectBeamPGEditor.xaml
    /// </summary>
    public partial class SelectBeamPGEditor : UserControl
    {
        public SelectBeamPGEditor()
        {
            InitializeComponent();
        }
    }
}
