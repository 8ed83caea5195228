/*
 * Ribbon group box defined in markup alone; its constructor loads the markup and the class holds
 * no state or handlers of its own.
 */
using System.Windows;
using GALVENO.SL;
using GALVENO.UI.Common;
using Fluent;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for TendonLossesLabelAngleGroup.xaml
	/// </summary>
	public partial class TendonLossesLabelAngleGroup : RibbonGroupBox
	{
		public TendonLossesLabelAngleGroup()
		{
			InitializeComponent();
		}
	}
}
