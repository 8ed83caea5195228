/*
 * Modal dialog that hands the clicked button's text to a caller-supplied callback and closes with
 * a true result; Cancel closes with false without calling it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public partial class LoadsCmdSelectDialog : ModalDialogWindow
	{
		Action<string> myCallback;
		bool bClick;
		public LoadsCmdSelectDialog(Action<string> callback)
		{
			InitializeComponent();

			myCallback = callback;


			var resources = ControlsDeploymentHelper.GetResources(new Size(90, 90), 10);
			if (resources != null)
				Resources.MergedDictionaries.Add(resources);
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void ActionCommandClick(object sender, RoutedEventArgs e)
		{
			// The flag lets only the first command click count, so a repeated click cannot invoke
			// the callback twice.
			if (!this.bClick)
			{
				this.bClick = true;
				if (this.myCallback != null)
				{
					// The sender must be a RadButton whose Content is a string, or this cast
					// throws.
					string text = (string)((RadButton)sender).Content;
					this.myCallback(text);
				}
				this.DialogResult = true;
			}
		}
	}
}
