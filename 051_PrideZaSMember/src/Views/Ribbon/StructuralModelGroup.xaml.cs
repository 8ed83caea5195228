using Telerik.Windows.Controls;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for StructuralModelGroup.xaml
	/// </summary>
	public partial class StructuralModelGroup : RadRibbonGroup
	{
        /// <summary>
        /// Ribbon group for structural model commands.
        /// </summary>
        public StructuralModelGroup()
		{
            InitializeComponent();
		}
	}
}
