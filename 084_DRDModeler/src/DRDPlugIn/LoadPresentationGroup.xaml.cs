/*
 * Code-behind for a ribbon group of load presentation controls; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for LoadPresentationGroup.xaml
    /// </summary>
    public partial class LoadPresentationGroup : RadRibbonGroup
    {
        public LoadPresentationGroup()
        {
            InitializeComponent();
        }

    }
}
