// A plain stand-in for the 3D viewer's viewport (Eyeshot, a renderer, is not rebuilt). It is a
// Windows Forms control that keeps the scenes and the entities shown in it and the view's settings,
// and hands on its mouse and key events; it draws nothing, so nothing lies under a point of it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.GraphicEntities;
using Point = System.Windows.Point;

namespace CI.EyeshotStarter
{
  /// <summary>
  /// The viewport that <see cref="ViewPortCreator"/> creates.
  /// </summary>
  public class EyeshotViewport : UserControl, IViewport
  {
    private readonly List<IScene3D> myScenes = new List<IScene3D>();

    public EyeshotViewport()
    {
      MouseDown += (s, e) => OnViewportMouseDown?.Invoke(this, e);
      MouseMove += (s, e) => OnViewportMouseMove?.Invoke(this, e);
      MouseUp += (s, e) => OnViewportMouseUp?.Invoke(this, e);
      MouseHover += (s, e) => { var at = PointToClient(MousePosition); OnMouseIdle?.Invoke(this, new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0)); };
      KeyDown += (s, e) => OnViewportKeyDown?.Invoke(this, e);
      KeyUp += (s, e) => OnViewportKeyUp?.Invoke(this, e);
      HandleCreated += (s, e) => WhenLoadedInThread?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler WhenLoadedInThread;
    public event KeyEventHandler OnViewportKeyDown;
    public event KeyEventHandler OnViewportKeyUp;
    public event MouseEventHandler OnViewportMouseDown;
    public event MouseEventHandler OnViewportMouseMove;
    public event MouseEventHandler OnViewportMouseUp;
    public event MouseEventHandler OnMouseIdle;

    public bool IsInitialized => true;
    public bool IsLoaded => IsHandleCreated;
    public ViewportState ViewState { get; set; }
    public ViewActionMode ViewActionMode { get; set; }
    public ViewType TypeOfView { get; set; }
    public DisplayTypeMode DisplayTypeMode { get; set; }
    public DisplayTypeMode DisplayType { get => DisplayTypeMode; set => DisplayTypeMode = value; }
    public CameraProjection CameraProjectionType { get; set; }
    public double CameraDistance { get; set; }
    public bool AutoHideLabes { get; set; }
    public Tuple<double, double, double, double> CameraRotation { get; set; }
    public IPoint3D CameraLocation { get; set; }
    public IPoint3D CameraTarget { get; set; }
    public double ZoomFactor { get; set; }
    public string WatermarkText { get; set; }
    public bool ShadowVisible { get; set; }

    /// <summary>Whether the coordinate system symbol is shown.</summary>
    public bool ShowCoordinateSymbol { get; set; } = true;

    /// <summary>Whether the origin symbol is shown.</summary>
    public bool ShowOriginSymbol { get; set; } = true;

    /// <summary>Whether the entities are drawn in the one colour of the hidden-lines mode.</summary>
    public bool HiddenLinesColor { get; private set; }

    /// <summary>The entities of the shown scenes (their draw entities), in the order they were added.</summary>
    public EntityList Entities { get; } = new EntityList();

    public int EntitiesCount => Entities.Count;

    /// <summary>The view's drawing settings: kept, as nothing is drawn.</summary>
    public ViewportLayout.FocusManCloudLabelEnum FocusManCloudLabel { get; set; }
    public bool FocusManCloudEnabled { get; set; }
    public bool BackfaceMaterial { get; set; }
    public bool EyeshotRenderer { get; set; }
    public float PerspectiveZoomFactor { get; set; }
    public int AntialiasingGrade { get; set; }
    public double MouseWheelZoomSpeed { get; set; }
    public string FloatingTooltip { get; set; } = string.Empty;

    // Nothing to ready or unlock: the stand-in draws nothing.
    public void Init() { }
    public void Unlock() { }

    public void callMethodByName(string methodName) => ViewportHelper.InvokeMethod(this, methodName);

    /// <summary>
    /// Readies the viewport for picking: nothing is selected and the view is in the normal mode,
    /// the one in which a click picks an entity.
    /// </summary>
    public void InitializeSelection()
    {
      Entities.ClearSelection();
      ViewActionMode = ViewActionMode.Normal;
    }

    public void Add(IScene3D scene)
    {
      if (!myScenes.Contains(scene))
        myScenes.Add(scene);
      RefreshScene();
    }

    public new void Clear()
    {
      myScenes.Clear();
      Entities.Clear();
    }

    public void ShowScene(IScene3D scene)
    {
      scene.Visible = true;
      RefreshScene();
    }

    public void HideScene(IScene3D scene)
    {
      scene.Visible = false;
      RefreshScene();
    }

    /// <summary>Takes the entities of the visible scenes again.</summary>
    public void RefreshScene()
    {
      Entities.Clear();
      foreach (IScene3D scene in myScenes.Where(s => s.Visible))
        foreach (Tuple<IDrawEntity, ILayer> entity in scene.GetEntity())
          Entities.Add(entity.Item1);
    }

    public void UpdateControl() => RefreshScene();
    public void InvalidateCache() => RefreshScene();

    // The camera: nothing is drawn, so fitting and zooming leave no trace.
    public void ResetView() => ViewActionMode = ViewActionMode.None;
    public void ScaleToFit() { }
    public void ZoomExtents() { }
    public void ZoomFit() { }
    public void ZoomFit(IList<IEntity> entities, bool includeHidden) { }
    public void SetViewToHome() => TypeOfView = ViewType.Isometric;

    public void HideCoordinateSymbol() => ShowCoordinateSymbol = false;
    public void HideOriginSymbol() => ShowOriginSymbol = false;
    public void HiddenLinesEntityColor() => HiddenLinesColor = true;

    void IViewport.Focus() => Focus();

    /// <summary>A picture of the view: blank, as the stand-in draws nothing.</summary>
    public Image RenderToBitmap(int width, int height)
    {
      Bitmap bitmap = new Bitmap(width, height);
      using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
        g.Clear(System.Drawing.Color.White);
      return bitmap;
    }

    public int[] GetAllCrossingEntities(Point mouseLocation, bool firstOnly, bool visibleOnly) => new int[0];
    public int[] GetAllCrossingEntities(Point mouseLocation, int pickWidth, int pickHeight) => new int[0];
    public int[] GetAllEntitiesUnderMouseCursor(Point mouseLocation) => new int[0];

    public int GetEntityUnderMouseCursor(Point mouseLocation)
    {
      int[] indexes = GetAllEntitiesUnderMouseCursor(mouseLocation);
      return indexes.Length > 0 ? indexes[0] : -1;
    }

    /// <summary>The entity at the index (a draw entity is its own renderer entity); null where there is none.</summary>
    public IEntity GetEntity(int index)
      => index >= 0 && index < Entities.Count ? Entities[index] as IEntity : null;

    public IDrawEntity GetDrawEntity(int index)
      => index >= 0 && index < Entities.Count ? Entities[index] as IDrawEntity : null;

    public List<IDrawEntity> GetAllDrawEntity(int[] entityIndexes)
      => entityIndexes.Select(GetDrawEntity).Where(e => e != null).ToList();

    /// <summary>The view is a plan at one model unit a pixel: the screen point on the XY plane.</summary>
    public void ScreenToWorld(int screenX, int screenY, out IPoint3D worldPoint, Plane plane)
      => worldPoint = new Point3D(screenX, screenY, 0);
  }
}
