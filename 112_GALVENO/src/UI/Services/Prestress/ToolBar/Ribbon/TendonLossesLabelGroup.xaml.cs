/*
 * Ribbon group box with no logic of its own: the constructor calls InitializeComponent, which
 * builds everything declared in its markup.
 */
using System.Windows;
using GALVENO.SL;
using GALVENO.UI.Common;
using Fluent;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for TendonLossesLabelGroup.xaml
	/// </summary>
	public partial class TendonLossesLabelGroup : RibbonGroupBox
	{
		public TendonLossesLabelGroup()
		{
			InitializeComponent();
		}
	}
}
