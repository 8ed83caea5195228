/*
 * Ribbon tab from markup that holds a DockController reference assigned from outside.
 */
using GALVENO.UI.Common;
using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for ViewTab.xaml
	/// </summary>
	public partial class ViewTab : RibbonTabItem
	{
		#region Constructor

		public ViewTab()
		{
			InitializeComponent();
		}

		#endregion

		#region  Properties

		/// <summary>
		/// Auto-property with no default; it stays null until assigned.
		/// </summary>
		public DockController DockController
		{
			get;
			set;
		}

		#endregion
	}
}
