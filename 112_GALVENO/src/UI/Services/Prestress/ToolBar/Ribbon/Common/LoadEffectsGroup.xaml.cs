/*
 * Ribbon group box built wholly from its markup; the constructor only calls InitializeComponent to
 * load it.
 */
using System.Windows.Controls;
using Fluent;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
	/// <summary>
	/// Interaction logic for LoadEffectsGroup.xaml
	/// </summary>
	public partial class LoadEffectsGroup : RibbonGroupBox
	{
		public LoadEffectsGroup()
		{
			InitializeComponent();
		}
	}
}
