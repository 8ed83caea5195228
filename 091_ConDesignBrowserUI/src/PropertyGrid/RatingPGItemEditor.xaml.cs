/*
 * Editor control created by RatingPGItem. SetFocus hands keyboard focus to its inner rating
 * control.
 */
namespace ConDesignBrowserUI.PropertyGrid
{
	using System.Windows;
	using System.Windows.Controls;
	using SyneLin.Controls.PropertyGrid.Editors;

	/// <inheritdoc cref="UserControl" />
	public partial class RatingPGItemEditor : UserControl, ICustomPGEditorControl
	{
		/// <inheritdoc />
		public RatingPGItemEditor()
		{
			this.InitializeComponent();
		}

		public void SetFocus()
		{
			this.ratingControl.Focus();
		}
	}
}
