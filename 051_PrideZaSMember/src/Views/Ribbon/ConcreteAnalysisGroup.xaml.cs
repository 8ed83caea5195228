using Telerik.Windows.Controls;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for ConcreteAnalysisGroup.xaml
	/// </summary>
	public partial class ConcreteAnalysisGroup : RadRibbonGroup
	{
		/// <summary>
		/// Ribbon group for concrete analysis commands.
		/// </summary>
		public ConcreteAnalysisGroup()
		{
			InitializeComponent();
		}
	}
}
