/*
 * Ribbon group code-behind with no behavior beyond building the elements declared in its paired
 * XAML.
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
	/// Interaction logic for ReinforcementModeGroup.xaml
	/// </summary>
	public partial class ReinforcementModeGroup : RadRibbonGroup
	{
		public ReinforcementModeGroup()
		{
			InitializeComponent();
		}
	}
}
