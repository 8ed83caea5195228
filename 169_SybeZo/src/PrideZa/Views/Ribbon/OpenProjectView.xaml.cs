using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Views.Ribbon
{
    /// <summary>
    /// Interaction logic for OpenProjectView.xaml
    /// </summary>
    public partial class OpenProjectView : UserControl
	{
		public OpenProjectView()
		{
			// Must run first, since projectsView is created here; adding the sort description
			// before it would throw.
			InitializeComponent();

			// Show the most recently opened projects first
			projectsView.Items.SortDescriptions.Add(new SortDescription("LastOpenAt", ListSortDirection.Descending));
		}
	}
}
