/*
 * Code-behind for the control that SharedSettingEditor creates and binds to itself as DataContext;
 * it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CI.Units;

namespace SyneLin.WsBase.Settings
{
	/// <summary>
	/// Interaction logic for SharedSettingEditorControl.xaml
	/// </summary>
	public partial class SharedSettingEditorControl : UserControl
	{
		public SharedSettingEditorControl()
		{
			this.InitializeComponent();
		}
	}
}
