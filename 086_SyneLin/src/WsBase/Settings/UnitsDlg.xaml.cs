/*
 * Modal dialog for editing unit settings on a copy of the controller's current setting, shown
 * through a WsUnitsControl bound to a WsUnitsVM. OK writes the copy back to the controller and
 * publishes UnitsSettingsChangedEvent when an event aggregator was given. Cancel simply discards
 * the copy. While the dialog is open it serves as MessageDialog.DefaultOwner, and the previous
 * default owner is restored on Unloaded.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using SyneLin.WsBase.Properties;
using Microsoft.Win32;
using CI.Common.UnitConverters;
using CI.Common.UnitConverters.Collection;
using Prism.Events;
using SyneLin.Controls.ViewModel;
using SyneLin.Controls;

namespace SyneLin.WsBase.Settings
{
	/// <summary>
	/// Interaction logic for WsUnitsDlg.xaml
	/// </summary>
	public partial class WsUnitsDlg : Window
	{
		IEventAggregator myEventAgg;
		WsUnitsControl myUnitCtrl;
		WsUnitsVM myVM;

		public WsUnitsDlg(IEventAggregator eag=null, IList<UnitsEnum> filter = null)
		{
			myEventAgg = eag;
			InitializeComponent();
			// The view model edits a copy, so Cancel leaves the live settings untouched.
			myVM = new WsUnitsVM(UnitDataControler.Instance.CopySetting(), filter, null);
			myUnitCtrl = new WsUnitsControl() { DataContext = myVM };
			myContent.Content = myUnitCtrl; 

			if (MessageDialog.DefaultOwner != null)
				this.Owner = Window.GetWindow(MessageDialog.DefaultOwner);
			if (this.Owner != null)
				this.Icon = this.Owner.Icon;
			// This is set only after the earlier default owner has been taken as Owner, so the
			// unload handler can restore it.
			MessageDialog.DefaultOwner = this;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			ResizeMode = ResizeMode.NoResize;
			Unloaded += WsUnitsDlg_Unloaded;
		}

		private void WsUnitsDlg_Unloaded(object sender, RoutedEventArgs e)
		{
			MessageDialog.DefaultOwner = Owner;
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			UnitDataControler.Instance.RewriteSetting(myVM.Settings);
			if (myEventAgg != null)
				myEventAgg.GetEvent<UnitsSettingsChangedEvent>().Publish(true);
			// Setting DialogResult closes a window opened with ShowDialog.
			this.DialogResult = true;
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}


		private void DefaultMetric_Click(object sender, RoutedEventArgs e)
		{
			// The metric button passes index 0 and the imperial button passes index 1.
			myVM.SetDefault(0);
		}

		private void DefaultImperial_Click(object sender, RoutedEventArgs e)
		{
			myVM.SetDefault(1);
		}

		private void Import_Click(object sender, RoutedEventArgs e)
		{
			myVM.Import();
		}

		private void Export_Click(object sender, RoutedEventArgs e)
		{
			myVM.Export();
		}

		/// <summary>
		/// Moves the window back to 0 when its top or left edge lies above or left of the screen
		/// origin.
		/// </summary>
		protected virtual void OnLoaded()
		{
			if (this.Top < 0)
				this.Top = 0;

			if (this.Left < 0)
				this.Left = 0;
		}


	}
}
