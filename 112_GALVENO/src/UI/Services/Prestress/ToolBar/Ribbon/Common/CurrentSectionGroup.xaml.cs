/*
 * Ribbon group box whose content comes entirely from its markup; the constructor only loads that
 * markup.
 */
using System.Windows;
using Fluent;
using GALVENO.UI.Common;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
	/// <summary>
	/// Interaction logic for CurrentSectionGroup.xaml
	/// </summary>
	public partial class CurrentSectionGroup : RibbonGroupBox
	{
		public CurrentSectionGroup()
		{
			InitializeComponent();
		}
	}
}
