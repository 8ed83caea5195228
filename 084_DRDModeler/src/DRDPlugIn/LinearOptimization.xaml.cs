/*
 * Ribbon group that resets its design-type and calculation-case combo boxes to their first item
 * whenever its data context changes.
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
	/// Interaction logic for LinearOptimization.xaml
	/// </summary>
	public partial class LinearOptimization : RadRibbonGroup
	{
		public LinearOptimization()
		{
			InitializeComponent();
			// The handler is subscribed after InitializeComponent, so the combo box fields it uses
			// already exist when it runs.
			this.DataContextChanged += CurrentExtremGroup_DataContextChanged;
		}

		private void CurrentExtremGroup_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			designTypeCaseCombobox.SelectedIndex = 0;
			calcCaseCombobox.SelectedIndex = 0;
		}
	}
}
