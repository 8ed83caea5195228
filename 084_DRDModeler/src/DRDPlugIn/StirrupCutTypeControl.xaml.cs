/*
 * User control used as a property grid editor. SetFocus, required by ICustomPGEditorControl, moves
 * keyboard focus to the oneCut element declared in its XAML.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using SyneLin.Controls.PropertyGrid.Editors;
using SyneLin.WsLib;
using Telerik.Windows.Controls;
namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for StirrupCutTypeControl.xaml
	/// </summary>
	public partial class StirrupCutTypeControl : UserControl, ICustomPGEditorControl
	{
		public StirrupCutTypeControl()
		{
			InitializeComponent();
		}

		public void SetFocus()
		{
			oneCut.Focus();
		}
	}
}
