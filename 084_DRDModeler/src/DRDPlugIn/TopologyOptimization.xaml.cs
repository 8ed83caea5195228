/*
 * Ribbon group that resets its design-type, calculation-case and density combo boxes to their
 * first item each time its data context changes.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using SyneLin.WsLib;
using Telerik.Windows.Controls;
namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for TopologyOptimization.xaml
	/// </summary>
	public partial class TopologyOptimization : RadRibbonGroup
	{
		public TopologyOptimization()
		{
			InitializeComponent();
			// The handler is hooked after InitializeComponent because it uses combo box fields
			// created there.
			this.DataContextChanged += CurrentExtremGroup_DataContextChanged;
		}

		private void CurrentExtremGroup_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			designTypeCaseCombobox.SelectedIndex = 0;
			calcCaseCombobox.SelectedIndex = 0;
			densityCombobox.SelectedIndex = 0;
		}
	}
}
