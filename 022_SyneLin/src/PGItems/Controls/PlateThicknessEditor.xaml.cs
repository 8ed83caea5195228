/*
 * Property-grid editor for a thickness typed into a text box with up, down and select buttons. The
 * constructor attaches key and wheel handlers and gives the select button a unique name taken from
 * a static counter. Return moves focus on, and the wheel runs the up or down button's command. The
 * validation-error handler shows a message whose text depends on the current length format.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using CI.Common;
using CI.Common.UnitConverters;
using SyneLin.Controls.PropertyGrid.Editors;
using SyneLin.Strings;

namespace SyneLin.PGItems.Controls
{
	public partial class PlateThicknessEditor : UserControl, ICustomPGEditorControl
	{
		public static int numberOfTextBoxes;

		public PlateThicknessEditor()
		{
			InitializeComponent();
			txtBox.PreviewKeyUp += new KeyEventHandler(txtBox_KeyUp);
			txtBox.MouseWheel += new MouseWheelEventHandler(txtBox_MouseWheel);
			Button obj = selectBtn;
			// The counter is shared by every instance and read before it is incremented, so
			// successive editors get btn_0, btn_1 and so on.
			string text = "btn_" + numberOfTextBoxes++;
			obj.Name = text;
		}

		private void OnBindingValidationError(object sender, ValidationErrorEventArgs e)
		{
			// Acts only while the text box is flagged with a validation error.
			if ((bool)txtBox.GetValue(Validation.HasErrorProperty))
			{
				BindingExpression bindingExpression = txtBox.GetBindingExpression(TextBox.TextProperty);
				string text = string.Format(SyneLin.Strings.Resources.InvalidThicknessValue, txtBox.Text);
				// In fraction format the generic thickness tooltip text replaces the message that
				// quotes the typed value.
				if (UnitFormats.Instance.Units.GetFormat(2).Length.Format == UnitFormat.Fraction)
				{
					text = SyneLin.Strings.Resources.SteelThicknessTooltip;
				}
				if (bindingExpression != null)
				{
					bindingExpression.UpdateSource();
				}
				MessageBox.Show(text, null);
			}
		}

		private void txtBox_MouseWheel(object sender, MouseWheelEventArgs e)
		{
			// The wheel acts only while the text box holds keyboard focus; otherwise the event
			// passes on untouched.
			if (Keyboard.FocusedElement == txtBox)
			{
				// A positive Delta runs the up command; zero or a negative Delta runs the down
				// command. A missing command is skipped.
				if (e.Delta > 0)
				{
					if (upBtn.Command != null)
					{
						upBtn.Command.Execute(null);
					}
				}
				else if (downBtn.Command != null)
				{
					downBtn.Command.Execute(null);
				}
				// Marking the event handled keeps the wheel from also scrolling a parent.
				e.Handled = true;
			}
		}

		private void txtBox_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				// Enter moves focus to the element on the right, so the user leaves the box by
				// pressing Return.
				bool flag = txtBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
			}
		}

		public void SetFocus()
		{
			bool flag = txtBox.Focus();
		}
	}
}
