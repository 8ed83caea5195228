/*
 * Presents a tendon's two-projection polygon geometry as two polygon view models, one for XY and
 * one for XZ, each created from the base StructuralModel and SourceGeometry on first access. The
 * primary geometry is read and written directly on SourceGeometry, and a change refreshes the
 * vertical-distance value of every point in both polygons. Reset detaches the polygons' handlers,
 * disposes them and clears them, so the next access rebuilds them; Release does this before the
 * base release. ConnectToMainVM and DisconnectFromMainVM route point selection to the main
 * designer view model, and ExtendTendon trims both polygons to a new beam length.
 */
using System.Linq;
using System.Windows;
using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Prestress.Properties;

namespace GALVENO.UI.Services.Prestress
{
  /// <summary>
  /// TendonSourceGeometry2DPolygonsViewModel
  /// </summary>
  public class TendonSourceGeometry2DPolygonsViewModel : TendonSourceGeometryViewModel
  {
    /// <summary>
    /// Null until PolygonXY or PolygonXZ is first read; Reset returns them to null.
    /// </summary>
    TendonSourceGeometryPolygonViewModel polygonXY;
    TendonSourceGeometryPolygonViewModel polygonXZ;

    #region Contructors

    public TendonSourceGeometry2DPolygonsViewModel(IStructuralModel structuralModel, TendonViewModel tendonVM) : base(structuralModel, tendonVM)
    {
      polygonXY = null;
      polygonXZ = null;
    }

    #endregion

    #region Properties

    public override IProjectionDataVM DataProjectionXY
    {
      get { return PolygonXY; }
    }

    public override IProjectionDataVM DataProjectionXZ
    {
      get { return PolygonXZ; }
    }

    public TendonSourceGeometryPolygonViewModel PolygonXY
    {
      get
      {
        // On first read the polygon is built and its DataChanged handler attached; Reset detaches
        // that handler before disposing.
        if (polygonXY == null)
        {
          polygonXY = TendonSourceGeometryPolygonViewModel.CreateInstance(StructuralModel, SourceGeometry, Projection2D.XY, this);
          polygonXY.DataChanged += DataChangedXY;
        }
        return polygonXY;
      }
    }

    public TendonSourceGeometryPolygonViewModel PolygonXZ
    {
      get
      {
        if (polygonXZ == null)
        {
          polygonXZ = TendonSourceGeometryPolygonViewModel.CreateInstance(StructuralModel, SourceGeometry, Projection2D.XZ, this);
          polygonXZ.DataChanged += DataChangedXZ;
        }
        return polygonXZ;
      }
    }

    /// <summary>
    /// 2D primary geometry (XY or XZ)
    /// </summary> 
    public Projection2D PrimaryGeometry
    {
      get
      {
        // SourceGeometry must implement ITendonSourceGeometry2DPolygons; otherwise the as-cast
        // gives null and this access throws a NullReferenceException.
        var geometry = SourceGeometry as ITendonSourceGeometry2DPolygons;
        return geometry.PrimaryGeometry;
      }
      set
      {
        var geometry = SourceGeometry as ITendonSourceGeometry2DPolygons;
        // Acts only on a real change. Reading PolygonXY and PolygonXZ here creates them if they do
        // not exist yet. PrimaryGeometry itself is not announced, only the two bool views.
        if (value != geometry.PrimaryGeometry)
        {
          geometry.PrimaryGeometry = value;

          if (PolygonXY != null)
          {
            foreach (TendonSourceGeometryPolygonPointViewModel pointVM in PolygonXY)
            {
              pointVM.RefreshVerticalDistanceValue();
            }
          }
          if (PolygonXZ != null)
          {
            foreach (TendonSourceGeometryPolygonPointViewModel pointVM in PolygonXZ)
            {
              pointVM.RefreshVerticalDistanceValue();
            }
          }

          OnPropertyChanged(nameof(IsPrimaryGeometryXY));
          OnPropertyChanged(nameof(IsPrimaryGeometryXZ));
        }
      }
    }
    public bool IsPrimaryGeometryXY
    {
      get
      {
        return PrimaryGeometry == Projection2D.XY;
      }
      set
      {
        // Ignores a write that matches the current state; writing false switches to XZ.
        if (value != (PrimaryGeometry == Projection2D.XY))
        {
          PrimaryGeometry = value ? Projection2D.XY : Projection2D.XZ;
        }
      }
    }
    public bool IsPrimaryGeometryXZ
    {
      get
      {
        return PrimaryGeometry == Projection2D.XZ;
      }
      set
      {
        if (value != (PrimaryGeometry == Projection2D.XZ))
        {
          PrimaryGeometry = value ? Projection2D.XZ : Projection2D.XY;
        }
      }
    }
    #endregion

    public override void Release()
    {
      // Clears the polygons without notifications before the base release.
      this.Reset(false);
      base.Release();
    }

    /// <summary>
    /// Handlers are removed before Dispose, so the disposed objects no longer call back into this
    /// class. With notify true, every property that depends on the polygons or the primary geometry
    /// is announced, so bindings read them again and recreate the polygons.
    /// </summary>
    public void Reset(bool notify)
    {
      if (polygonXY != null)
      {
        polygonXY.DataChanged -= DataChangedXY;
        polygonXY.Dispose();
        polygonXY = null;
      }
      if (polygonXZ != null)
      {
        polygonXZ.DataChanged -= DataChangedXZ;
        polygonXZ.Dispose();
        polygonXZ = null;
      }
      if (notify)
      {
        OnPropertyChanged(nameof(TendonSourceGeometry2DPolygonsViewModel.PolygonXY));
        OnPropertyChanged(nameof(TendonSourceGeometry2DPolygonsViewModel.PolygonXZ));
        OnPropertyChanged(nameof(TendonSourceGeometry2DPolygonsViewModel.DataProjectionXY));
        OnPropertyChanged(nameof(TendonSourceGeometry2DPolygonsViewModel.DataProjectionXZ));
        OnPropertyChanged(nameof(TendonSourceGeometry2DPolygonsViewModel.PrimaryGeometry));
        OnPropertyChanged(nameof(TendonSourceGeometry2DPolygonsViewModel.IsPrimaryGeometryXY));
        OnPropertyChanged(nameof(TendonSourceGeometry2DPolygonsViewModel.IsPrimaryGeometryXZ));
      }
    }

    #region Events

    private void DataChangedXY(object sender, TendonSourceGeometryPolygonPointViewModel value)
    {
    }
    private void DataChangedXZ(object sender, TendonSourceGeometryPolygonPointViewModel value)
    {
    }
    #endregion

    internal override void ConnectToMainVM(TendonDesignerViewModel mainVM)
    {
      // Base wiring comes first, and DisconnectFromMainVM undoes it in reverse order. These
      // subscriptions belong to the polygon objects that exist at this moment, which a later Reset
      // replaces.
      base.ConnectToMainVM(mainVM);

      PolygonXY.SelectionChanged += mainVM.TendonPointOnSelectedChanged;
      PolygonXZ.SelectionChanged += mainVM.TendonPointOnSelectedChanged;
    }

    internal override void DisconnectFromMainVM(TendonDesignerViewModel mainVM)
    {
      PolygonXY.SelectionChanged -= mainVM.TendonPointOnSelectedChanged;
      PolygonXZ.SelectionChanged -= mainVM.TendonPointOnSelectedChanged;

      base.DisconnectFromMainVM(mainVM);
    }

    internal override void ExtendTendon(double beamLength)
    {
      // For each projection, the code finds the first point with X at or beyond beamLength
      // (tolerance 1e-10). The search breaks before any deletion, so the collection is not changed
      // while it is enumerated.
      base.ExtendTendon(beamLength);

      if (PolygonXY == null || PolygonXZ == null)
        return;

      TendonSourceGeometryPolygonPointViewModel lastPointVM = null;
      foreach (TendonSourceGeometryPolygonPointViewModel pointVM in PolygonXY)
      {
        if (Extension.IsGreaterOrEqual(pointVM.X, beamLength, 1e-10))
        {
          lastPointVM = pointVM;
          break;
        }
      }

      // Deletes every point after the found one except the final point, then deletes the found
      // point and gives the final point its vertical distance value and reference. For example,
      // points at X 0, 10, 20, 30, 40 with beamLength 15 find 20, delete 30, then delete 20 and
      // pass its values to 40, leaving 0, 10, 40. NextPoint is re-read from the kept point after
      // each delete. If the found point is already last, nothing changes, and XY X values are not
      // moved to beamLength.
      if (lastPointVM != null)
      {
        TendonSourceGeometryPolygonPointViewModel nextPointVM = lastPointVM.NextPoint();
        while (nextPointVM != null)
        {
          if (nextPointVM.NextPoint() == null)
          {
            double verticalDistanceValue = lastPointVM.VerticalDistanceValue;
            VerticalDistanceFrom verticalDistance = lastPointVM.VerticalDistance;
            lastPointVM.ExecutePointCommand(PointCommand.Delete);
            nextPointVM.VerticalDistanceValue = verticalDistanceValue;
            nextPointVM.VerticalDistance = verticalDistance;
            lastPointVM = nextPointVM;
            break;
          }
          nextPointVM.ExecutePointCommand(PointCommand.Delete);
          nextPointVM = lastPointVM.NextPoint();
        }
      }

      lastPointVM = null;
      foreach (TendonSourceGeometryPolygonPointViewModel pointVM in PolygonXZ)
      {
        if (Extension.IsGreaterOrEqual(pointVM.X, beamLength, 1e-10))
        {
          lastPointVM = pointVM;
          break;
        }
      }

      if (lastPointVM != null)
      {
        TendonSourceGeometryPolygonPointViewModel nextPointVM = lastPointVM.NextPoint();
        while (nextPointVM != null)
        {
          if (nextPointVM.NextPoint() == null)
          {
            double verticalDistanceValue = lastPointVM.VerticalDistanceValue;
            VerticalDistanceFrom verticalDistance = lastPointVM.VerticalDistance;
            lastPointVM.ExecutePointCommand(PointCommand.Delete);
            nextPointVM.VerticalDistanceValue = verticalDistanceValue;
            nextPointVM.VerticalDistance = verticalDistance;
            lastPointVM = nextPointVM;
            break;
          }
          nextPointVM.ExecutePointCommand(PointCommand.Delete);
          nextPointVM = lastPointVM.NextPoint();
        }
        // In XZ the surviving point is also moved to X = beamLength.
        if (lastPointVM != null)
        {
          lastPointVM.X = beamLength;
        }
      }
      else
      {
        // When no XZ point reaches beamLength, the last XZ point is moved out to it; an empty
        // polygon is left as it is.
        lastPointVM = PolygonXZ.LastOrDefault();
        if (lastPointVM != null)
        {
          lastPointVM.X = beamLength;
        }
      }

      // The warning is only shown; the edits above stay in place.
      if (!Tendon.Tendon.Geometry.IsValid)
        MessageBox.Show(Resources.NoValidGeometryAfterExtend, Resources.ExtendTendon, MessageBoxButton.OK, MessageBoxImage.Exclamation);
    }
  }
}
