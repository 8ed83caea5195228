/*
 * Code-behind for a list view of design beams whose buttons start beam selection. OnButtonClick
 * acts only when the routed click came from a Button: it marks the click handled and calls
 * SelectBeams on that button's data context.
 */
using GALVENO.UI.Services.Prestress;
using System;
using System.Windows;
using System.Windows.Controls;
using Button = System.Windows.Controls.Button;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Interaction logic for DesignBeamListView.xaml
    /// </summary>
    [Obsolete("Use DesignBeamDataGrid instead of this one")]
    public partial class DesignBeamListView : ListView
	{
		public DesignBeamListView()
		{
			InitializeComponent();
		}

		private void OnButtonClick(object sender, RoutedEventArgs e)
		{
			var fw = e.OriginalSource as FrameworkElement;
			if (!(e.OriginalSource is Button))
			{
				return;
			}

			e.Handled = true;
			(fw.DataContext as IDesignBeamViewModel).SelectBeams();
		}
	}
}
