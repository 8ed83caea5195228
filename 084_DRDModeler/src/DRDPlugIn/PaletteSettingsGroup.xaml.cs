/*
 * Ribbon group code-behind that only loads its XAML layout on construction.
 */
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public partial class PaletteSettingsGroup : RadRibbonGroup
	{
		#region Constructors
		public PaletteSettingsGroup()
		{
			InitializeComponent();
		}
		#endregion
	}
}
