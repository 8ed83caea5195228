/*
 * Wraps one editor element as a property grid value editor so a composite editor can be focused
 * and committed as a unit. The constructor tags the editor with the item's name and fixes the
 * height. DirectSetValue and SetFocus both act on the ValueEditorBase children found inside that
 * content, which are searched for once and then reused.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.UI.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Editors;

namespace PrideZa.SMember.PropertyGrid
{
    internal sealed class FocusableControl : ValueEditorBase, ICustomPGEditorControl
    {
        /// <summary>
        /// Cached result of the child search; null until GetEditableControls first runs.
        /// </summary>
        private IEnumerable<ValueEditorBase> editors;

        private UIElement firstFocusableElement;

        /// <summary>
        /// Initializes an instance of <see cref="FocusableControl"/>
        /// </summary>
        /// <param name="label">Name for editor</param>
        /// <param name="property">Editing property</param>
        /// <param name="editor">Editing control</param>
        /// <param name="firstFocusableElement">Control that gets focus initially</param>
        public FocusableControl(PropertyGridLabel label, IPropertyGridItem property, UIElement editor, UIElement firstFocusableElement = default(UIElement), double height = 22, double maxHeight = 22)
            : base(label, property)
        {
            // The cast requires the grid item to be a PGItem.
            editor.Uid = ((PGItem)property).Name;
            this.Content = editor;
            this.Height = height;
            this.MaxHeight = maxHeight;
            this.firstFocusableElement = firstFocusableElement;
        }

        /// <inheritdoc/>
        public override void DirectSetValue()
        {
            foreach (var editableControl in this.GetEditableControls())
            {
                editableControl.DirectSetValue();
            }
        }

        /// <inheritdoc/>
        public override void SetFocus()
        {
            // Without an explicit focus target, the first nested editor becomes the target and is
            // kept for later calls.
            if (this.firstFocusableElement == null)
            {
                this.firstFocusableElement = this.GetEditableControls().FirstOrDefault();
            }

            var firstFocusableElement = this.firstFocusableElement;
            if (firstFocusableElement == null)
            {
                // With no target and no nested editor, focus stays where it was.
                return;
            }

            firstFocusableElement.Focus();
        }

        private IEnumerable<ValueEditorBase> GetEditableControls()
        {
            // The search runs only on the first call, so children added to the content later are
            // not seen.
            return this.editors ?? (this.editors = CommonUIHelper.FindChildrenOfType<ValueEditorBase>(this.Content as DependencyObject));
        }
    }
}
