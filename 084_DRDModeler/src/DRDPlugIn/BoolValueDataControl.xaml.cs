/*
 * Custom property-grid editor control defined in XAML; when the grid asks for focus through
 * ICustomPGEditorControl, it passes that request to the isCheck element.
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
	public partial class BoolValueDataControl : UserControl, ICustomPGEditorControl
	{
		public BoolValueDataControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Focus goes to the isCheck element through SetFocusEx.
		/// </summary>
		public void SetFocus()
		{
			bool isFocus = isCheck.SetFocusEx();
		}
	}
}
