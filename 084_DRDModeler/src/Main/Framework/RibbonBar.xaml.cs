/*
 * Ribbon host control that takes a framework layout at construction, configures the myRibbon
 * element from it, and on the ribbon's Loaded event finds an inner Grid and collapses its entry at
 * index 0 to zero size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using PrideZa.Imageating;

namespace DRDModeler.Main.Framework
{
	/// <summary>
	/// Interaction logic for RibbonBar.xaml
	/// </summary>
	public partial class RibbonBar : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Layout given to the constructor; it is assigned once and never replaced.
		/// </summary>
		private SyneLin.PlugIn.Framework.IFrameworkLayout myLayout;
		public RibbonBar(SyneLin.PlugIn.Framework.IFrameworkLayout layout)
		{
			ProcessTable.QuotePlugin(this);
			myLayout = layout;

			// The ribbon is configured from the layout inside the constructor, so it is ready
			// before the control is loaded.
			AssemblyFactory.QuotePlugin(myRibbon, ViewEditor.QuotePlugin(layout));
		}

		private void RadRibbonView_Loaded(object sender, RoutedEventArgs e)
		{
			// The cast uses as, so a sender that is not a RadRibbonView yields null rather than
			// throwing.
			var ribbonView = sender as Telerik.Windows.Controls.RadRibbonView;
			var applicationGrid = (System.Windows.Controls.Grid)DockingPaneQueue.QuotePlugin(BitmapCollection.QuotePlugin(ribbonView), OutlineTree.QuotePlugin(20004), ribbonView);
			// The Grid lookup can yield null, and then the handler leaves the ribbon unchanged.
			if (applicationGrid != null)
			{
				// The entry at index 0 of a collection taken from the grid gets GridLength(0),
				// which gives it zero size.
				AddinContext.QuotePlugin(MenuSettings.QuotePlugin(StreamCollection.QuotePlugin(applicationGrid), 0), new GridLength(0));
			}
		}
	}
}
