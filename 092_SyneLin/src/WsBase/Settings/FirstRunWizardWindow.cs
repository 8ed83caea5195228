using System.Windows;
using System.Windows.Controls;
using CI.Common.UnitConverters;
using CI.Units;

namespace SyneLin.WsBase.Settings
{
	/// <summary>
	/// The first run's dialog: the design code editor and the unit system, proposed for the user's
	/// region. OK commits the editor (the program saves the chosen code) and saves the unit system.
	/// </summary>
	public class FirstRunWizardWindow : Window
	{
		private readonly ICustomSettingsEditor editor;

		private readonly RadioButton metric;

		public FirstRunWizardWindow(ICustomSettingsEditor editor, EUnitSystem unitSystem)
		{
			this.editor = editor;
			Title = "PrideZa";
			SizeToContent = SizeToContent.WidthAndHeight;
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			ResizeMode = ResizeMode.NoResize;

			metric = new RadioButton { Content = EUnitSystem.Metric.ToString(), IsChecked = unitSystem != EUnitSystem.Imperial, Margin = new Thickness(4) };
			RadioButton imperial = new RadioButton { Content = EUnitSystem.Imperial.ToString(), IsChecked = unitSystem == EUnitSystem.Imperial, Margin = new Thickness(4) };
			Button ok = new Button { Content = "OK", IsDefault = true, MinWidth = 80, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
			ok.Click += (sender, e) => Confirm();

			StackPanel units = new StackPanel { Orientation = Orientation.Horizontal };
			units.Children.Add(metric);
			units.Children.Add(imperial);
			StackPanel panel = new StackPanel { Margin = new Thickness(8) };
			panel.Children.Add(editor.Editor);
			panel.Children.Add(units);
			panel.Children.Add(ok);
			Content = panel;
		}

		private void Confirm()
		{
			editor.Commit();
			UnitsSetting unitsSetting = UnitsSetting.Current;
			unitsSetting.UnitsSystem = metric.IsChecked == true ? EUnitSystem.Metric : EUnitSystem.Imperial;
			unitsSetting.Save();
			DialogResult = true;
		}
	}
}
