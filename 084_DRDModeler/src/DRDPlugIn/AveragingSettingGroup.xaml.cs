/*
 * Code-behind for a Telerik ribbon group whose content comes from its XAML, which the constructor
 * loads.
 */
using System.Windows.Markup;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for AveragingSettingGroup.xaml
	/// </summary>
	public partial class AveragingSettingGroup : RadRibbonGroup
	{
        #region Constructors
        public AveragingSettingGroup()
		{
			InitializeComponent();
		}
		#endregion
	}
}
