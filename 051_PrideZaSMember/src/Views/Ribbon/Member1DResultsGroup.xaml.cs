using PrideZa.SMember.ViewModels;
using Telerik.Windows.Controls;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for Member1DResultsGroup.xaml
	/// </summary>
	public partial class Member1DResultsGroup
	{
		/// <summary>
		/// Code-behind only loads the XAML.
		/// </summary>
		public Member1DResultsGroup()
		{
            InitializeComponent();
        }
	}
}
