/*
 * Ribbon group for the structural model whose code-behind only loads its XAML layout.
 */
using SyneLin.OpenModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RibbonView;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for StructuralModelGroup.xaml
	/// </summary>
	public partial class StructuralModelGroup : RadRibbonGroup
	{
		public StructuralModelGroup()
		{
			this.InitializeComponent();
		}
	}
}
