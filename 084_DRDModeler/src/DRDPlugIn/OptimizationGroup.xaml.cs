/*
 * Ribbon group code-behind whose constructor only loads the layout declared in its XAML.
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
	/// Interaction logic for OptimizationGroup.xaml
	/// </summary>
	public partial class OptimizationGroup : RadRibbonGroup
	{
		public OptimizationGroup()
		{
			InitializeComponent();
		}
	}
}
