/*
 * Exposes the end type of a longitudinal reinforcement record as a property grid item. The EndType
 * property reads and writes the pEnd field of the parameter wrapped from the stored record. The
 * class also acts as its own editor service, so the grid asks it for a picture combo editor.
 */
namespace DRDModeler.DRDPlugIn
{
  using SyneLin.Common;
  using SyneLin.Controls.PropertyGrid;
  using SyneLin.DRDesign;
  using SyneLin.WsLib;
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Controls;

  public class LongReinfEndTypeDataPropertyVM : WsLibPropertyItem, SyneLin.Controls.PropertyGrid.IPropertyGridEditorService
  {
    /// <summary>
    /// Editor context passed to the combo editor factory in CreateEditor.
    /// </summary>
    private IDRDEditorWr myContext;

    public LongReinfEndTypeDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IDRDEditorWr context, Action<DataRec> onChanged)
      : base(def, data, category, null, onChanged)
    {
      this.myContext = context;
    }

    public override object ParseUnknownParam(DataRec data, IUnitData unit)
    {
      // Hands back the wrapped parameter object itself rather than a converted value.
      return (object) this.GetData(data).param;
    }
    public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
    {
      // Reports success without touching the data, since edits go through the EndType setter
      // instead.
      return true;
    }

    public override Type PropertyTypeUnknownParam(DefineRec def)
    {
      return (Type) null;
    }

    public LongReinfEndType EndType
    {
      get
      {
        return this.GetData(this.myData).param.pEnd;
      }
      set
      {
        DataWrapper<LongReinfEndTypeDataCmdProp> data = this.GetData(this.myData);
        // An equal value returns early, so no change mark or callback fires.
        if (data.param.pEnd == value)
          return;
        data.param.pEnd = value;
        // Writes the changed parameter back through the wrapper before the change is signalled.
        data.UpdateParam();
        this.SetChanged((ChangedRec) null);
        if (this.myOnChangedData == null)
          return;
        this.myOnChangedData(this.myData);
      }
    }

    ValueEditorBase SyneLin.Controls.PropertyGrid.IPropertyGridEditorService.CreateEditor(
        SyneLin.Controls.PropertyGrid.IPropertyGridItem pgItem,
        SyneLin.Controls.PropertyGrid.PropertyGridLabel label)
    {
      // Fixed 22 by 22 size given to ValueEditorItem for the editor.
      double width = 22.0;
      double height = 22.0;
      Control itemControl = this.SetHintText(DRDesignCommandProperty.WsLibComboPictureEditorControl(this.myContext), pgItem);
      return (ValueEditorBase) new ValueEditorItem((FrameworkElement) label, pgItem, itemControl, width, height);
    }
  }
}
