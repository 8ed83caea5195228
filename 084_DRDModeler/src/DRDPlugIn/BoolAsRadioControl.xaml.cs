/*
 * Custom property-grid editor control defined in XAML; it implements ICustomPGEditorControl so the
 * grid can ask it for focus, which it hands to the boolAsRadio element.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SyneLin.Controls.PropertyGrid.Editors;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Input;

namespace DRDModeler.DRDPlugIn
{
	public partial class BoolAsRadioControl : UserControl, ICustomPGEditorControl
	{
		public BoolAsRadioControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Hands focus to the boolAsRadio element through the SetFocusEx extension rather than
		/// focusing the UserControl itself.
		/// </summary>
		public void SetFocus()
		{
			boolAsRadio.SetFocusEx();
		}
	}
}
