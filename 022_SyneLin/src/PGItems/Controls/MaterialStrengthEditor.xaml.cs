/*
 * Property-grid editor control that loads its markup and, through the editor interface, lets the
 * grid move keyboard focus onto its button.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SyneLin.Controls.PropertyGrid.Editors;

namespace SyneLin.PGItems.Controls
{
	public partial class MaterialStrengthEditor : UserControl, ICustomPGEditorControl
	{
		public MaterialStrengthEditor()
		{
			InitializeComponent();
		}

		public void SetFocus()
		{
			bool flag = btn.Focus();
		}
	}
}
