/*
 * Hosts a Telerik RadRibbonView. Its backstage is clipped to the layout area without the ribbon
 * and status bar, and once loaded it hides its tab-header row by collapsing the first row of the
 * template's root grid.
 */
using SyneLin.Common;
using SyneLin.PlugIn.Framework;
using Prism.Unity;
using System.Windows;
using Telerik.Windows.Controls;

namespace CssModeler.Main.Framework
{
    /// <summary>
    /// User control for RibbonBar.
    /// </summary>
    public partial class RibbonBar : System.Windows.Controls.UserControl
    {
        #region Construction

        private IFrameworkLayout myLayout;

        /// <summary>
        /// Constructs user control
        /// </summary>
        public RibbonBar(IFrameworkLayout layout)
        {
            InitializeComponent();
            myLayout = layout;
            // The layout must already expose this area, because it is read during construction.
            myRibbon.BackstageClippingElement = layout.AreaWithoutRibbbonAndStatus;
        }

        /// <summary>
        /// A method to remove the TabHeaderPanel in the RadRibbonView.
        /// </summary>
        private void RadRibbonView_Loaded(object sender, RoutedEventArgs e)
        {
            RadRibbonView ribbon = sender as RadRibbonView;
            // The handler expects a RadRibbonView sender; a RootPanel of another type makes this
            // cast throw.
            System.Windows.Controls.Grid rootPanel = (System.Windows.Controls.Grid)ribbon.Template.FindName("RootPanel", ribbon);
            if (rootPanel != null)
            {
                rootPanel.RowDefinitions[0].Height = new System.Windows.GridLength(0);
            }
        }
        #endregion
    }
}
