/*
 * Exposes a polyline held in a DataRec as a property-grid item and lets the user edit it in a
 * modal polygon dialog. Every read and write goes through a fresh DataWrapper<T> around myData.
 * The edit command first asks WsPipeProvider for a pipe, and EditShape then resolves services from
 * the Unity container, fills in a default line if the polyline is empty, and shows
 * GeneralPolygonWindow. An accepted result goes through OnRegionChanged and CheckPolyline and is
 * stored by the Polyline setter, which saves the record and raises notifications.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using Prism.Commands;
using SyneLin.Common;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.GeometricItems;
using SyneLin.WsCommon;
using SyneLin.WsLib;
using Unity;

namespace DRDModeler.DRDPlugIn
{
  public class GeneralPolygonPropertyBaseVM<T> : WsLibPropertyItem, IPropertyGridEditorService
    where T : GeneralPolygonDataCmdProp, new()
  {
    public ICommand EditShapeCmd { get; set; }

    /// <summary>
    /// EditShape calls IsRegistered on this field, so it must be set first; the constructor sets
    /// it.
    /// </summary>
    public IUnityContainer myContainer;

    /// <summary>
    /// Used as the operation id when the record holds no positive one.
    /// </summary>
    private int wsDataId;

    /// <summary>
    /// Example: a stored OperationId of 0 with wsDataId 7 gives 7, and a stored value of 3 gives 3.
    /// </summary>
    public int OperationId
    {
      get
      {
        var data = new DataWrapper<T>(myData);
        if (data.Value.OperationId >= 1)
          return data.Value.OperationId;
        return wsDataId;
      }
    }

    public Guid CommandId
    {
      get { return new DataWrapper<T>(myData).Value.CommandId; }
    }

    public Polyline Polyline
    {
      get { return new DataWrapper<T>(myData).Value.Polyline; }
      set
      {
        var data = new DataWrapper<T>(myData);
        // When == reports the value unchanged, nothing is saved and no notification is raised.
        if (data.Value.Polyline == value)
          return;

        data.Value.Polyline = value;
        // The new value is written back with UpdateData before the notifications and the
        // myOnChangedData callback, which receives myData.
        data.UpdateData();
        NotifyPropertyChanged("EditorVisibility");
        NotifyPropertyChanged("Polyline");
        if (myOnChangedData != null)
          myOnChangedData(myData);
      }
    }

    public GeneralPolygonPropertyBaseVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IUnityContainer container, int wsDataId, Action<DataRec> onChanged)
      : base(def, data, category, units, onChanged)
    {
      this.wsDataId = wsDataId;
      myContainer = container;
      EditShapeCmd = new DelegateCommand(OnEditShapeCmd);
    }

    public override object ParseUnknownParam(DataRec data, IUnitData unit)
    {
      var wrapper = new DataWrapper<T>(data);
      return wrapper.Value;
    }

    public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
    {
      // This always reports success without touching the data, because edits reach the record only
      // through the Polyline setter.
      return true;
    }

    public override Type PropertyTypeUnknownParam(DefineRec def)
    {
      return null;
    }

    /// <summary>
    /// This is virtual so that derived items can start editing in a different way.
    /// </summary>
    protected virtual void OnEditShapeCmd()
    {
      WsPipeProvider.GetPipe(EditShape);
    }

    private void EditShape(IWsPipe service)
    {
      if (service == null)
        return;

      // The dialog opens only when IUnitsProvider is registered, and IDRDEditorDAL is passed to
      // the dialog's view model.
      if (myContainer.IsRegistered<IUnitsProvider>())
      {
        var units = myContainer.Resolve<IUnitsProvider>();
        var connDB = myContainer.Resolve<IDRDEditorDAL>();

        var r = new Polyline(Polyline);

        // An empty polyline gets a start point at (0,0) and a line to (1,0), which is two segments
        // and enough to pass CheckPolyline.
        if (r.Segments.Count == 0)
        {
          r.Segments.Add(new StartPoint2D(0d, 0d));
          r.Segments.Add(new LineSegment2D(1d, 0d));
        }

        var polygonData = new GeneralPolylineData
        {
          Polyline = r,
          OperationId = OperationId,
          CommandId = CommandId,
        };
        var vmPoly = new GeneralPolylineDataVM(sectionEdtItem: polygonData, connDB: connDB);
        GeneralPolygonWindow dialogWindow = new GeneralPolygonWindow(vmPoly);
        dialogWindow.PreviewClosed += (sender, e) =>
        {
          // Only a Result of true fetches the edited shape; false or null leaves the stored value
          // as it was.
          if (e.Result == true)
          {
            vmPoly.GetResult(OnRegionChanged);
          }
        };
        dialogWindow.ShowDialog();
      }
    }

    private void OnRegionChanged(Polyline r)
    {
      if (r != null)
        CheckPolyline(r, new System.Action<bool>((c) =>
        {
          if (c)
            Polyline = r;
          else
            ShapeEditorContext.Instance.ActiveShape = null;
        }));
    }

    public void CheckPolyline(Polyline polyline, Action<bool> callback)
    {
      // The callback runs at once. Example: the default two-segment polyline passes, while an
      // empty one fails and clears ActiveShape.
      bool loadRectangular = polyline.Segments.Count >= 1;
      if (callback != null)
        callback(loadRectangular);
    }

    #region IPropertyGridEditorService implemetation

    ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
    {
       var editor = new Label { DataContext = null };
      ObjectPropertyGridDockingBehavior.SetPropertyItem(editor, pgItem);

      return new ButtonValueEditor(label, pgItem, editor, 22, 22);
    }

    #endregion
  }
}
