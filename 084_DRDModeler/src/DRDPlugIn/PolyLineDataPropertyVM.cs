/*
 * Exposes a polyline held in a DataRec through DataWrapper<PolyLineDataCmdProp> as a property-grid
 * item, and edits it in a modal shape dialog. An IsRegion flag read from the same record chooses
 * the default outline and is passed to the dialog's view model. The edit command gets a pipe from
 * WsPipeProvider, then EditShape wraps a Polyline built from the stored one in a Region and opens
 * GeneralShapeWindow. When the dialog is accepted, the region's outer boundary must have at least
 * three segments, and it is then stored through the Polyline setter.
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
  public class PolyLineDataPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
  {
    IUnityContainer myContainer;

    public ICommand EditShapeCmd { get; set; }

    /// <summary>
    /// This is read from the record on each access, so it always reflects the current data.
    /// </summary>
    public bool IsRegion
    {
      get { return new DataWrapper<PolyLineDataCmdProp>(myData).Value.IsRegion; }
    }

    public Polyline Polyline
    {
      get { return new DataWrapper<PolyLineDataCmdProp>(myData).Value.Polyline; }
      set
      {
        var data = new DataWrapper<PolyLineDataCmdProp>(myData);
        // Assigning a value that == reports as unchanged skips the save and the notifications.
        if (data.Value.Polyline == value)
          return;

        data.Value.Polyline = value;
        // The record is saved first, then listeners are notified and myOnChangedData receives
        // myData.
        data.UpdateData();
        NotifyPropertyChanged("EditorVisibility");
        NotifyPropertyChanged("Polyline");
        if (myOnChangedData != null)
          myOnChangedData(myData);
      }
    }

    public PolyLineDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IUnityContainer container, Action<DataRec> onChanged)
      : base(def, data, category, units, onChanged)
    {
      myContainer = container;

      EditShapeCmd = new DelegateCommand(OnEditShapeCmd);
    }

    public override object ParseUnknownParam(DataRec data, IUnitData unit)
    {
      var wrapper = new DataWrapper<PolyLineDataCmdProp>(data);
      return wrapper.Value;
    }

    public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
    {
      // This always reports success, because changes reach the record only through the Polyline
      // setter.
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

      // No dialog opens unless IUnitsProvider is registered in the container.
      if( myContainer.IsRegistered<IUnitsProvider>() )
      {
        var units = myContainer.Resolve<IUnitsProvider>();
        var connDB = myContainer.Resolve<IDRDEditorDAL>();

        var r = new Polyline(Polyline);
        // Both defaults have a start point plus three lines, which makes four segments and passes
        // the three-segment minimum. A region gets corners (0,0), (5,0), (5,3) and (0,3);
        // otherwise the outline is 1 by 0.5.
        if (r.Segments.Count == 0)
        {
          if (IsRegion)
          {
            r.Segments.Add(new StartPoint2D(0d, 0d));
            r.Segments.Add(new LineSegment2D(5d, 0d));
            r.Segments.Add(new LineSegment2D(5d, 3d));
            r.Segments.Add(new LineSegment2D(0d, 3d));
          }
          else
          {
            r.Segments.Add(new StartPoint2D(0d, 0d));
            r.Segments.Add(new LineSegment2D(1d, 0d));
            r.Segments.Add(new LineSegment2D(1d, 0.5));
            r.Segments.Add(new LineSegment2D(0d, 0.5));
          }
        }

        // The dialog works on a Region, so its result comes back as a Region rather than a
        // Polyline.
        var region = new Region(r);
        var shapeData = new GeneralShapeData { Region = region };
        var vmReg = new GeneralShapeDataVM(shapeData, connDB, IsRegion);
        GeneralShapeWindow dialogWindow = new GeneralShapeWindow(vmReg);
        dialogWindow.PreviewClosed += (sender, e) =>
        {
          // Only a Result of true fetches the edited region.
          if (e.Result == true)
          {
            vmReg.GetResult(OnRegionChanged);
          }
        };
        dialogWindow.ShowDialog();
      }
    }

    /// <summary>
    /// Only the outer boundary is kept: a new Polyline is built from it and stored, and a null
    /// region is ignored.
    /// </summary>
    private void OnRegionChanged(Region r)
    {
      if (r != null)
        CheckPolyline(r.OuterBoundary, (c) =>
        {
          if (c)
            Polyline = new Polyline(r.OuterBoundary);
          else
            ShapeEditorContext.Instance.ActiveShape = null;
        });
    }

    #region cmd/polyline

    private void CheckPolyline(Polyline polyline, Action<bool> callback)
    {
      // Example: the four-segment default passes, while a start point with a single line (two
      // segments) fails and clears ActiveShape.
      bool loadRectangular = polyline.Segments.Count >= 3;
      if (callback != null)
        callback(loadRectangular);
    }

    #endregion

    #region IPropertyGridEditorService implemetation

    /// <summary>
    /// The grid cell is a 22 by 22 button editor wrapped around an empty Label that is tied to the
    /// grid item.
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
