/*
 * Shows an offset command value stored in a DataRec in the property grid as editable text. Both
 * getters wrap myData, format its value with the first value separator and the unit converter, and
 * return the same string. The setter parses the text back, writes it into the record, notifies
 * bindings and then calls the owner's change callback. The grid gets its editor from CreateEditor,
 * which binds a string editor to DisplayValue and EditValue on this object.
 */
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
  public class OffsetCmdPropVM : WsLibPropertyItem, IPropertyGridEditorService
  {
    public OffsetCmdPropVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged)
      : base(def, data, category, units, onChanged)
    {
    }

    /// <summary>
    /// Reads the stored value through a DataWrapper instead of a generic conversion.
    /// </summary>
    public override Object ParseUnknownParam(DataRec data, IUnitData unit)
    {
      var wr = new DataWrapper<OffsetCmdProp>(data);
      return wr.Value;
    }

    public override bool UpdateUnknownParam(Object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
    {
      return true;
    }

    public override Type PropertyTypeUnknownParam(DefineRec def)
    {
      return null;
    }

    public String DisplayValue
    {
      get
      {
        return OffsetCmdPropHelper.ToString(new DataWrapper<OffsetCmdProp>(myData).Value, SeparatorsHelper.GetValuesSeparators()[0].ToString(), myUnit.Converter, "default", null);
      }
      // The display text is read-only, and all edits go through EditValue.
      set
      {
        throw new NotSupportedException();
      }
    }

    public String EditValue
    {
      get
      {
        return OffsetCmdPropHelper.ToString(new DataWrapper<OffsetCmdProp>(myData).Value, SeparatorsHelper.GetValuesSeparators()[0].ToString(), myUnit.Converter, "default", null);

      }
      set
      {
        try
        {
          // Parsing uses the "defaultNoFormat" format, while formatting uses "default".
          OffsetCmdProp info = OffsetCmdPropHelper.FromString(value, SeparatorsHelper.GetValuesSeparators()[0], myUnit.Converter, "defaultNoFormat", null);
          DataWrapper<OffsetCmdProp> wrData = new DataWrapper<OffsetCmdProp>(myData) { Value = info };
          // UpdateData writes the wrapped value back into myData. The notifications come after it,
          // so bound readers reformat from the new data.
          wrData.UpdateData();

          // If parsing or writing throws, the exception is dropped here and no notification or
          // callback runs.
          OnPropertyChanged(nameof(EditValue));
          OnPropertyChanged(nameof(DisplayValue));
          myOnChangedData?.Invoke(myData);
        }
        catch
        {
        }
      }
    }

    ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
    {
      var cont = DesignViewFactory.CreateStringEditor(nameof(DisplayValue), nameof(EditValue), this);
      cont.DataContext = pgItem;
      return new CustomValueEditor(label, pgItem, cont, 22.0, 22.0);
    }
  }
}
