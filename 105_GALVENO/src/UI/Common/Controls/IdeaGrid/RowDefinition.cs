using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Common.Controls.IdeaGrid
{
	/// <summary>
	/// One row of a <see cref="Grid"/>: its content, shown while the row is visible.
	/// </summary>
	public class RowDefinition : ContentControl
	{
		/// <summary>Gets or sets whether the row is shown; a hidden row takes no room.</summary>
		public new bool IsVisible
		{
			get => this.Visibility == Visibility.Visible;
			set => this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>Gets or sets the row's height: a fixed height (0 keeps the row shut whether it is visible or not), or Auto.</summary>
		public new GridLength Height
		{
			get => double.IsNaN(base.Height) ? GridLength.Auto : new GridLength(base.Height);
			set => base.Height = value.IsAbsolute ? value.Value : double.NaN;
		}
	}
}
