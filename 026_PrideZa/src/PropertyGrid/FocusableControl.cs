using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Editors;
using GALVENO.UI.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PrideZa.PropertyGrid
{
	/// <summary>
	/// Used for two text fields in one cell (line with input fields cross-section and segment)
	/// Also any other multiple control cell
	/// </summary>
	internal sealed class FocusableControl : ValueEditorBase, ICustomPGEditorControl
	{
		private IEnumerable<ValueEditorBase> editors = null;
		private UIElement firstFocusableElement = null;

		/// <summary>
		/// Focusable control constructor
		/// </summary>
		/// <param name="firstFocusableElement">Optional, default focusable element, if null first ValueEditorBase is used</param>
		public FocusableControl(PropertyGridLabel label, IPropertyGridItem property, UIElement editor, UIElement firstFocusableElement = null, double height = 22, double maxHeight = 22) : base(label, property)
		{
			// Top alignment keeps the label beside the first row of a taller multi-control cell.
			this.Label.VerticalAlignment = VerticalAlignment.Top;
			editor.IsEnabled = property.IsEnabled;
			this.Content = editor;
			this.Height = height;
			this.MaxHeight = maxHeight;

			this.firstFocusableElement = firstFocusableElement;
		}

		public override void DirectSetValue()
		{
			// Each inner editor commits its own value, so every field in the row is written, not
			// just the first.
			foreach (var editor in this.GetEditableControls())
			{
				editor.DirectSetValue();
			}
		}

		public override void SetFocus()
		{
			// When no element was passed in, the first inner ValueEditorBase is stored here, so
			// later calls keep focusing it.
			this.firstFocusableElement = this.firstFocusableElement ?? this.GetEditableControls().FirstOrDefault();

			if (this.firstFocusableElement == null)
			{
				return;
			}

			this.firstFocusableElement.Focus();
		}

		/// <summary>
		/// Gets all ValueEditorBase controls from this editor content
		/// </summary>
		private IEnumerable<ValueEditorBase> GetEditableControls()
		{
			// The lookup runs once and is cached, so inner editors added to the content after the
			// first call are never seen by DirectSetValue or SetFocus.
			return this.editors ?? (this.editors = CommonUIHelper.FindChildrenOfType<ValueEditorBase>(this.Content as DependencyObject));
		}
	}
}
