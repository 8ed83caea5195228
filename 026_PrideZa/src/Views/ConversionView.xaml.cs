/*
 * When loaded as the logical child of a MetroDialogWindow, the view grows that window by 80 in
 * height and 50 in width.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common.Dialogs.Metro;


namespace PrideZa.Views
{
	/// <summary>
	/// Interaction logic for ConversionView.xaml
	/// </summary>
	public partial class ConversionView : UserControl
	{
		public ConversionView()
		{
			this.InitializeComponent();
		}

		private void ConversionViewName_Loaded(object sender, RoutedEventArgs e)
		{
			if (LogicalTreeHelper.GetParent(sender as ConversionView) is MetroDialogWindow window)
			{
				//resize window
				window.Height = window.Height + 80;
				window.Width = window.Width + 50;

				// Switching to manual sizing keeps the enlarged size instead of refitting the
				// window to its content.
				window.SizeToContent = SizeToContent.Manual;
			}
		}
	}
}
