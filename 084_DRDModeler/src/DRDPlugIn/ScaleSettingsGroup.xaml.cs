/*
 * Ribbon group code-behind that only loads its XAML layout on construction.
 */
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public partial class ScaleSettingsGroup : RadRibbonGroup
	{
        #region Constructors
        public ScaleSettingsGroup()
		{
			
			InitializeComponent();
		}
		#endregion
	}
}
