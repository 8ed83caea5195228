using Telerik.Windows.Controls;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for DeveGroup.xaml
	/// </summary>
	public partial class DeveGroup : RadRibbonGroup
	{
		/// <summary>
		/// Ribbon group with no code-behind logic.
		/// </summary>
		public DeveGroup()
		{
			InitializeComponent();
		}
	}
}
