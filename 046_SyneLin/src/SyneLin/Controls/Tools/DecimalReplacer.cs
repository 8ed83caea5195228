using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SyneLin.Controls.Tools
{
	/// <summary>
	/// Makes the decimal key of the numeric keypad type the decimal separator of the program's
	/// culture into every text box, whatever the keyboard layout gives.
	/// </summary>
	public static class DecimalReplacer
	{
		private static bool registered;
		private static char separator = '.';

		/// <summary>Makes the decimal key type <paramref name="separator"/> from now on.</summary>
		public static void Init(char separator)
		{
			DecimalReplacer.separator = separator;
			if (!registered)
			{
				EventManager.RegisterClassHandler(typeof(TextBox), UIElement.PreviewKeyDownEvent, new KeyEventHandler(OnPreviewKeyDown));
				registered = true;
			}
		}

		private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Decimal && sender is TextBox box && !box.IsReadOnly)
			{
				box.SelectedText = separator.ToString();
				box.CaretIndex = box.SelectionStart + box.SelectionLength;
				box.SelectionLength = 0;
				e.Handled = true;
			}
		}
	}
}
