/*
 * Sets up the navigator control and, only when ControlSet.QuotePlugin() returns true, builds one
 * NavigatorButton, configures it through three helper calls and a binding on its PlugInProperty,
 * and then hands it over together with the grItem element.
 */
using System.Windows;
using System.Windows.Controls;
using PrideZa.Imageating;

namespace DRDModeler.Main.Framework
{
	/// <summary>
	/// Interaction logic for Navigator.xaml
	/// </summary>
	public partial class Navigator : System.Windows.Controls.UserControl
	{
		public Navigator()
		{
			WindowLayout.QuotePlugin(this);
			if(ControlSet.QuotePlugin())
			{
				var button = new SyneLin.Common.PlugIn.NavigatorButton();
				DomainToken.QuotePlugin(button, ProcessToken.QuotePlugin());
				StreamSettings.QuotePlugin(button, ActivatorCollection.QuotePlugin());
				StreamEventArgs.QuotePlugin(button, OutlineTree.QuotePlugin(19975));
				var binding = QueueCollection.QuotePlugin(button, SyneLin.Common.PlugIn.NavigatorButton.PlugInProperty, OutlineTree.QuotePlugin(731));
				// The button is passed to ConnectionFactory.QuotePlugin only after all its
				// settings and the binding are in place, together with the value
				// StoreConverter.QuotePlugin derives from grItem.
				ConnectionFactory.QuotePlugin(StoreConverter.QuotePlugin(grItem), button);
			}
		}
	}
}
