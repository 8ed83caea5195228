/*
 * Code-behind for the units grid that WsUnitsDlg hosts; after loading its XAML it applies the
 * shared Telerik grid skin to myTableUnits.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SyneLin.Controls;
using CI.Common.UnitConverters;
using Prism.Events;
using Telerik.Windows.Controls;

namespace SyneLin.WsBase.Settings
{
	/// <summary>
	/// Interaction logic for WsUnitsControl.xaml
	/// </summary>
	public partial class WsUnitsControl : UserControl
	{
		public WsUnitsControl()
		{
			InitializeComponent();
			TelerikHelpers.DefaultGridViewSkin(this.myTableUnits);
		}
	}
}
