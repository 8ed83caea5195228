/*
 * Code-behind for the palette settings view; its constructor only calls
 * MemoryDictionary.QuotePlugin on itself.
 */
using DRDModeler.Main.ViewModel;
using DRDModeler.Properties;
using DRDModeler.Settings;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using SyneLin.DRDesignPresenter;
using PrideZa.Imageating;


namespace DRDModeler.Main.View
{
	public partial class PaletteSetting : System.Windows.Controls.UserControl
  {

    public PaletteSetting()
    {
			MemoryDictionary.QuotePlugin(this);
    }
		
  }
}
