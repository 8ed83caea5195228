/*
 * Code-behind for a Telerik ribbon group; the constructor only loads the group's XAML-defined
 * content through InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public partial class BeamEditGroup : RadRibbonGroup
	{
		public BeamEditGroup()
		{
			InitializeComponent();
		}
	}
}
