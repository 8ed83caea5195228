/*
 * Supplies a property-grid row for a parameter that holds no editable value: updates are accepted
 * and discarded, the shown value is the item's own data as a string, and the editor is a blank WPF
 * control.
 */
using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLib;

namespace SyneLin.PGItems
{
    public class EmptyProperty : WsLibPropertyItem, IPropertyGridEditorService
    {
        public EmptyProperty(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged)
            : base(def, data, category, units, onChanged)
        {
        }

        /// <summary>
        /// Always reports success, yet never applies the value or calls onChangedData, so edits
        /// leave the data unchanged.
        /// </summary>
        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            return true;
        }

        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            // Reads the stored myData, not the data argument.
            return myData.ToString();
        }

        public override Type PropertyTypeUnknownParam(DefineRec def)
        {
            return typeof(object);
        }

        #region IPropertyGridEditorService

        public ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            // A bare Control has no template, so the row shows nothing to edit.
            System.Windows.Controls.Control editor = new System.Windows.Controls.Control();
            editor.Tag = pgItem;
            return new ValueEditorBase(label, pgItem, editor, 22, 22);
        }
        #endregion
    }
}
