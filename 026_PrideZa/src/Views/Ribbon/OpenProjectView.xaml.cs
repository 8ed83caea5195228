/*
 * Binds the control to the open-project view model reached through the main window's view-model
 * chain, then sorts projectsView by TimeStamp in descending order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using PrideZa.ViewModels;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for OpenProjectView.xaml
	/// </summary>
	public partial class OpenProjectView : UserControl
	{
		public OpenProjectView()
		{
			this.InitializeComponent();

			this.DataContext = PrideZaFactory.MainWindowViewModel.RibbonViewModel.ProjectTabViewModel.OpenProjectViewModel;
			// Comparer<object>.Default is used for the comparison, so the TimeStamp values must
			// implement IComparable.
			ListViewSortHelper.ApplySort(this.projectsView, "TimeStamp", new Comparison<object>(Comparer<object>.Default.Compare), ListSortDirection.Descending);
		}
	}
}
