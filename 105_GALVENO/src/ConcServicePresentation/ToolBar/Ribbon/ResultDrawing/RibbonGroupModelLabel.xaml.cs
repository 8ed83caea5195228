/*
 * Partial ribbon group whose method shows or hides each of its four label toggles from a flag. It
 * collapses the whole group when all four flags are false.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interakční logika pro RibbonGroupModelLabel.xaml
    /// </summary>
    public partial class RibbonGroupModelLabel
    {
        public RibbonGroupModelLabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// For example, bars true and the rest false leaves the group visible with only
        /// OnOffLabelReinf shown. Collapsed, unlike Hidden, also frees the layout space the element
        /// took.
        /// </summary>
        public void SetResultStateVisibility(bool bars, bool stirrup, bool tendon, bool tendonDuct)
        {
            Visibility = (!bars && !stirrup && !tendon && !tendonDuct) ? Visibility.Collapsed : Visibility.Visible;

            OnOffLabelReinf.Visibility = bars ? Visibility.Visible : Visibility.Collapsed;
            OnOffLabelStirrup.Visibility = stirrup ? Visibility.Visible : Visibility.Collapsed;
            OnOffLabelTendon.Visibility = tendon ? Visibility.Visible : Visibility.Collapsed;
            OnOffLabelTendonDuct.Visibility = tendonDuct ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
