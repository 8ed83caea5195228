/*
 * Ribbon group code-behind that only loads its XAML layout on construction.
 */
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public partial class CrackWidthGroup : RadRibbonGroup
	{
        #region Constructors
        public CrackWidthGroup()
		{
			InitializeComponent();
		}
		#endregion
	}
}
