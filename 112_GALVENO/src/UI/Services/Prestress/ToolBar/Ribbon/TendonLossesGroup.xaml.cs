/*
 * Ribbon group box whose controls are all declared in its markup; the code-behind adds no behavior
 * beyond loading that markup in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Controls;
using Fluent;
using GALVENO.UI.Common;
using GALVENO.SL;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;
using GALVENO.UI.Services.Prestress.ViewModels.Ribbon;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for TendonLossesGroup.xaml
	/// </summary>
	public partial class TendonLossesGroup : RibbonGroupBox
	{
		public TendonLossesGroup()
		{
			InitializeComponent();
		}
	}
}
