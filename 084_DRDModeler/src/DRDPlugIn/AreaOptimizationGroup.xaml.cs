/*
 * Ribbon group code-behind with no logic of its own; its constructor just builds the children
 * declared in the paired XAML.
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
	/// Interaction logic for AreaOptimizationGroup.xaml
	/// </summary>
	public partial class AreaOptimizationGroup : RadRibbonGroup
	{
		public AreaOptimizationGroup()
		{
			InitializeComponent();
		}
	}
}
