using System.Windows;
using PrideZa.BasicTypes;

namespace GALVENO.UI.Project
{
	/// <summary>
	/// Interaction logic for ProjectDataPresenter.xaml
	/// </summary>
	public partial class ProjectDataPresenter : System.Windows.Documents.Section
	{
		public ProjectDataPresenter()
		{
			// Loads the XAML; the Header paragraph is null until this call returns.
			this.InitializeComponent();
		}
	}
}
