/*
 * Code-behind for a ribbon group whose content comes from its XAML; the constructor only loads
 * that markup.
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
	/// Interaction logic for AreaOptimization.xaml
	/// </summary>
	public partial class AreaOptimization : RadRibbonGroup
	{
		public AreaOptimization()
		{
			InitializeComponent();
		}
	}
}
