/*
 * Settings view code-behind that loads its XAML and exposes ProjectsPathVisibility, which starts
 * as Collapsed.
 */
using PrideZa.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for SettingsView.xaml
	/// </summary>
	public partial class SettingsView : UserControl
	{
		public Visibility ProjectsPathVisibility { get; set; } = Visibility.Collapsed; 
		public SettingsView()
		{
			this.InitializeComponent();
		}
	}
}
