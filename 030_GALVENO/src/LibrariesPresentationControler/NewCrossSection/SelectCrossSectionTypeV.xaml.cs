/*
 * Code-behind for the cross-section type picker view; it only runs InitializeComponent to load the
 * XAML layout.
 */
using System.Windows.Controls;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    /// <summary>
    /// Interaction logic for SelectCrossSectionTypeV.xaml
    /// </summary>
    public partial class SelectCrossSectionTypeV : UserControl
    {
        public SelectCrossSectionTypeV()
        {
            InitializeComponent();
        }

    }
}
