/*
 * Ribbon group code-behind that only loads its XAML layout on construction.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public partial class ResultsGroup : RadRibbonGroup
	{
        #region Constructors
        public ResultsGroup()
		{
			InitializeComponent();
		}
		#endregion
	}
}
