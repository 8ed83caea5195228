using Telerik.Windows.Controls;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for AnalysisGroup.xaml
	/// </summary>
	public partial class AnalysisGroup : RadRibbonGroup
	{
		/// <summary>
		/// Code-behind only loads the XAML.
		/// </summary>
		public AnalysisGroup()
		{
            InitializeComponent();
        }
	}
}
