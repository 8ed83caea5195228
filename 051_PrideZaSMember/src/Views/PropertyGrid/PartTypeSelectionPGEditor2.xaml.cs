/*
 * Code-behind for a property-grid editor user control. Its only code is the constructor loading
 * the XAML-defined content, so any bindings and data context are set up outside this class.
 */
using System.Windows;
using System.Windows.Controls;
using ConModeler.ConnectionPlugIn;
using ConModeler.SMember.Common;
using CI.StructuralElements.Entities;
using GALVENO.StructModel.GraphicRepresentation;
using PrideZa.Structure.Solver;
using PrideZa.SMember.ViewModels.PropertyGrid;

namespace PrideZa.SMember.Views.PropertyGrid
{
    /// <summary>
    /// Interaction logic for PartTypeSelectionPGEditor2.xaml
    /// </summary>
    public partial class PartTypeSelectionPGEditor2 : UserControl
    {
        public PartTypeSelectionPGEditor2()
        {
            InitializeComponent();
        }
    }
}
