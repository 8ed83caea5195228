using Telerik.Windows.Controls;
using PrideZa.Imageating;

namespace DRDModeler.PlugIn.DxfSelector
{
	public partial class LineLoadDxfSelectionRibbonGroup : RadRibbonGroup
	{
		/// <summary>
		/// Loads the XAML-defined ribbon group content.
		/// </summary>
		public LineLoadDxfSelectionRibbonGroup()
		{
			ServerLayout.QuotePlugin(this);
		}
	}
}
