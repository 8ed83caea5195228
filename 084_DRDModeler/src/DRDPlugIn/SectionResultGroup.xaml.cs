/*
 * Ribbon group code-behind that only loads its XAML layout on construction.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public partial class SectionResultGroup : RadRibbonGroup
	{
        #region Constructors
        public SectionResultGroup()
		{
			InitializeComponent();
		}
		#endregion
	}
}
