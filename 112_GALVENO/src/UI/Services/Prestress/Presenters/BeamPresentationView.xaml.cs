/*
 * Code-behind for a settings page; clicking a button hands that button's Tag to the base class's
 * line-type selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress.Presenters
{
	public partial class BeamPresentationView : SettingsPagePresenter
	{
		public BeamPresentationView()
		{
			InitializeComponent();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			FrameworkElement element = sender as FrameworkElement;

			base.ShowLineTypeSelector(element.Tag);
		}
	}
}
