/*
 * Ribbon group code-behind that only loads its XAML layout on construction.
 */
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public partial class CheckDeflectionGroup : RadRibbonGroup
	{
        #region Constructors
        public CheckDeflectionGroup()
		{
			InitializeComponent();
		}
		#endregion
	}
}
