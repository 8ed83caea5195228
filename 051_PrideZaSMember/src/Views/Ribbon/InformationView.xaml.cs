using PrideZa.SMember.ViewModels.Structure;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for InformationView.xaml
	/// </summary>
	public partial class InformationView
	{
		/// <summary>
		/// Code-behind only loads the XAML.
		/// </summary>
		public InformationView()
		{
            InitializeComponent();
        }
	}
}
