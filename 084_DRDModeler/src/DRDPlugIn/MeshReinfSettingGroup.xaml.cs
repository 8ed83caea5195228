/*
 * Code-behind for a Telerik ribbon group whose content comes from its XAML, which the constructor
 * loads.
 */
using System.Windows.Markup;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for MeshReinfSettingGroup.xaml
	/// </summary>
	public partial class MeshReinfSettingGroup : RadRibbonGroup
	{
        #region Constructors
        public MeshReinfSettingGroup()
		{
			InitializeComponent();
		}
		#endregion
	}
}
