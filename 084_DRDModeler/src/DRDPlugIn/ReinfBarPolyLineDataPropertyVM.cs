/*
 * Exposes the ReinfBarShapeData held in a DataRec through DataWrapper<ReinfBarPolyLineDataCmdProp>
 * as a property-grid item, and edits its point list in a modal dialog. An Is3D flag from the same
 * record is passed to BarGeneralShapeVM. The edit command gets a pipe from WsPipeProvider, and
 * EditShape builds a ReinfBarShapeData from the stored points, adding two default points when
 * there are none. On close, CheckPrecondition runs first. The edited shape is fetched only if the
 * dialog was accepted, and it is stored through the ShapeData setter only if it has at least two
 * points.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using SyneLin.Common;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsCommon;
using SyneLin.WsLib;
using Prism.Commands;
using SyneLin.DRDesign.Data;
using Unity;

namespace DRDModeler.DRDPlugIn
{
  public class ReinfBarPolyLineDataPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
  {
    IUnityContainer myContainer;

    public ICommand EditShapeCmd { get; set; }

    /// <summary>
    /// This is read from the record on each access and controls how the dialog's view model treats
    /// the points.
    /// </summary>
    public bool Is3D
    {
      get { return new DataWrapper<ReinfBarPolyLineDataCmdProp>(myData).Value.Is3D; }
    }

    public ReinfBarShapeData ShapeData
    {
      get { return new DataWrapper<ReinfBarPolyLineDataCmdProp>(myData).Value.ShapeData; }
      set
      {
        var data = new DataWrapper<ReinfBarPolyLineDataCmdProp>(myData);
        // A value that == reports as unchanged causes no save and no notification.
        if (data.Value.ShapeData == value)
          return;

        data.Value.ShapeData = value;
        // The record is saved before the notifications and the myOnChangedData callback with
        // myData.
        data.UpdateData();
        NotifyPropertyChanged("EditorVisibility");
        NotifyPropertyChanged("ShapeData");
        if (myOnChangedData != null)
          myOnChangedData(myData);
      }
    }

    public ReinfBarPolyLineDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IUnityContainer container, Action<DataRec> onChanged)
      : base(def, data, category, units, onChanged)
    {
      myContainer = container;

      EditShapeCmd = new DelegateCommand(OnEditShapeCmd);
    }

    public override object ParseUnknownParam(DataRec data, IUnitData unit)
    {
      var wrapper = new DataWrapper<ReinfBarPolyLineDataCmdProp>(data);
      return wrapper.Value;
    }

    public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
    {
      // This always returns true, because edits are stored only through the ShapeData setter.
      return true;
    }

    public override Type PropertyTypeUnknownParam(DefineRec def)
    {
      return null;
    }

    private void OnEditShapeCmd()
    {
      WsPipeProvider.GetPipe(EditShape);
    }

    private void EditShape(IWsPipe service)
    {
      if (service == null)
        return;

      // The dialog opens only when IUnitsProvider is registered.
      if (myContainer.IsRegistered<IUnitsProvider>())
      {
        myContainer.Resolve<IUnitsProvider>();
        var connDB = myContainer.Resolve<IDRDEditorDAL>();

        ReinfBarShapeData barShape;
        // A null shape or null point list is replaced by an empty list, so the Count check below
        // cannot hit a null.
        if (ShapeData == null || ShapeData.Points == null)
        {
          barShape = new ReinfBarShapeData();
          barShape.Points = new List<ReinfBarPolyLineData>();
        }
        else
          barShape = new ReinfBarShapeData(ShapeData.Points);

        // The two default points (0,0,0) and (1,0,1) are exactly the minimum that CheckPolyline
        // accepts.
        if (barShape.Points.Count == 0)
        {
          barShape.Points.Add(new ReinfBarPolyLineData(0d, 0d, 0d)); // demo point
          barShape.Points.Add(new ReinfBarPolyLineData(1d, 0d, 1d)); // demo point
        }

        var vmShape = new BarGeneralShapeVM(barShape, connDB, Is3D);
        BarGeneralShapeWindow dialogWindow = new BarGeneralShapeWindow(vmShape);
        dialogWindow.PreviewClosed += (sender, e) =>
        {
          // This runs on every close, and inside its callback only a dialog Result of true fetches
          // the edited shape.
          vmShape.CheckPrecondition((b) =>
          {
            if (e.Result == true)
            {
              vmShape.GetResult(OnRegionChanged);
            }
          });
        };
        dialogWindow.ShowDialog();
      }
    }

    /// <summary>
    /// A null shape is ignored; an accepted one is stored as a new ReinfBarShapeData built from its
    /// points.
    /// </summary>
    private void OnRegionChanged(ReinfBarShapeData polyline)
    {
      if (polyline != null)
        CheckPolyline(polyline, new Action<bool>((c) =>
        {
          if (c)
            ShapeData = new ReinfBarShapeData(polyline.Points);
          else
            ShapeEditorContext.Instance.ActiveShape = null;
        }));
    }

    private void CheckPolyline(ReinfBarShapeData polyline, Action<bool> callback)
    {
      // Example: two points pass, while a single point fails and clears ActiveShape.
      bool loadRectangular = polyline.Points.Count >= 2;
      if (callback != null)
        callback(loadRectangular);
    }

    #region IPropertyGridEditorService implemetation

    /// <summary>
    /// The grid cell is a 22 by 22 button editor around an empty Label tied to the grid item.
    /// </summary>
    ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
    {
       var editor = new Label { DataContext = null };
      ObjectPropertyGridDockingBehavior.SetPropertyItem(editor, pgItem);

      return new ButtonValueEditor(label, pgItem, editor, 22, 22);
    }

    #endregion
  }
}
