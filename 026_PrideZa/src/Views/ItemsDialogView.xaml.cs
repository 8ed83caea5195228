using PrideZa.ViewModels;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GALVENO.UI.Common.Dialogs;
using PrideZa.Common;

namespace PrideZa.Views
{
	/// <summary>
	/// User control that allows selecting item from set of items divided to groups
	/// </summary>
	public partial class ItemsDialogView : UserControl
	{
		public ItemsDialogView()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// To be called at double click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ContentControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// A double click on an entry acts like the OK button, but only when the DataContext is
			// an ItemsDialogViewModel; otherwise it is ignored.
			if (this.DataContext is ItemsDialogViewModel dataContext)
			{
				dataContext.OkButtonClick();
			}
		}
	}
}
