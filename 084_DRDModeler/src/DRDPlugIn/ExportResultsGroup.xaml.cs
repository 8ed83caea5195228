/*
 * Ribbon group code-behind that only loads its XAML layout on construction.
 */
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public partial class ExportResultsGroup : RadRibbonGroup
	{
        #region Constructors
        public ExportResultsGroup()
		{
			InitializeComponent();
		}
		#endregion
	}
}
