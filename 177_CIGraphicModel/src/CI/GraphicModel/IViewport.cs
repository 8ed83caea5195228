// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using CI.GraphicModel.GraphicEntities;

namespace CI.GraphicModel
{
  /// <summary>
  /// The 3D view that shows scenes; the viewer control implements it.
  /// </summary>
  public interface IViewport
  {
    bool IsInitialized { get; }
    event EventHandler WhenLoadedInThread;
    event KeyEventHandler OnViewportKeyDown;
    event KeyEventHandler OnViewportKeyUp;
    event MouseEventHandler OnViewportMouseDown;
    event MouseEventHandler OnViewportMouseMove;
    event MouseEventHandler OnViewportMouseUp;
    ViewportState ViewState { get; set; }
    ViewActionMode ViewActionMode { get; set; }
    ViewType TypeOfView { get; set; }
    DisplayTypeMode DisplayTypeMode { get; set; }
    bool IsLoaded { get; }
    DisplayTypeMode DisplayType { get; set; }
    CameraProjection CameraProjectionType { get; set; }
    ContextMenuStrip ContextMenuStrip { get; set; }
    EntityList Entities { get; }
    void Add(IScene3D scene);
    void Clear();
    void ShowScene(IScene3D scene);
    void HideScene(IScene3D scene);
    void Invalidate();
    void RefreshScene();
    void Refresh();
    void UpdateControl();
    void InvalidateCache();
    void ResetView();
    void ScaleToFit();
    void ZoomExtents();
    System.Drawing.Image RenderToBitmap(int width, int height);
    void ZoomFit();
    void ZoomFit(IList<IEntity> entities, bool includeHidden);
    int[] GetAllCrossingEntities(Point mouseLocation, bool firstOnly, bool visibleOnly);
    /// <summary>The indexes of the entities within the pick area (width x height, device units) around the point.</summary>
    int[] GetAllCrossingEntities(Point mouseLocation, int pickWidth, int pickHeight);
    /// <summary>Gives the view the keyboard focus.</summary>
    void Focus();
    List<IDrawEntity> GetAllDrawEntity(int[] entityIndexes);
    /// <summary>The indexes of the entities under the mouse cursor.</summary>
    int[] GetAllEntitiesUnderMouseCursor(Point mouseLocation);
    /// <summary>The draw entity at the index; null where there is none.</summary>
    IDrawEntity GetDrawEntity(int index);
    /// <summary>Raised when the mouse rests over the view.</summary>
    event MouseEventHandler OnMouseIdle;
    /// <summary>The camera's distance from its target, in model units.</summary>
    double CameraDistance { get; set; }
    /// <summary>The model point under the screen point, projected onto the given plane.</summary>
    void ScreenToWorld(int screenX, int screenY, out CI.Geometry3D.IPoint3D worldPoint, CI.Geometry3D.Plane plane);
    /// <summary>Hides the coordinate system symbol in the view's corner.</summary>
    void HideCoordinateSymbol();
    /// <summary>Hides the symbol at the model's origin.</summary>
    void HideOriginSymbol();
    /// <summary>Whether labels that overlap others are hidden.</summary>
    bool AutoHideLabes { get; set; }
    /// <summary>Draws the entities in the one colour of the hidden-lines mode.</summary>
    void HiddenLinesEntityColor();
    /// <summary>Turns the camera back to the view's home position.</summary>
    void SetViewToHome();
    /// <summary>The camera's rotation (the four components of its quaternion: X, Y, Z, W).</summary>
    Tuple<double, double, double, double> CameraRotation { get; set; }
    /// <summary>The camera's position, in model coordinates.</summary>
    CI.Geometry3D.IPoint3D CameraLocation { get; set; }
    /// <summary>The point the camera looks at, in model coordinates.</summary>
    CI.Geometry3D.IPoint3D CameraTarget { get; set; }
    /// <summary>The view's zoom.</summary>
    double ZoomFactor { get; set; }
    /// <summary>The text laid over the view (none: null).</summary>
    string WatermarkText { get; set; }
    /// <summary>Whether shadows are drawn.</summary>
    bool ShadowVisible { get; set; }
    /// <summary>Readies the view's drawing (called again when the view is loaded).</summary>
    void Init();
    /// <summary>Unlocks the viewer's drawing.</summary>
    void Unlock();
    /// <summary>The view control's own mouse events.</summary>
    event MouseEventHandler MouseMove;
    event MouseEventHandler MouseDown;
    event MouseEventHandler MouseUp;
    /// <summary>Calls the view's public method without parameters of that name.</summary>
    void callMethodByName(string methodName);
    /// <summary>What the labels of the focus cloud show.</summary>
    ViewportLayout.FocusManCloudLabelEnum FocusManCloudLabel { get; set; }
    /// <summary>Whether the focus cloud is shown.</summary>
    bool FocusManCloudEnabled { get; set; }
    /// <summary>Whether the back faces of the entities get a material of their own.</summary>
    bool BackfaceMaterial { get; set; }
    /// <summary>Whether the viewer's own renderer draws the view.</summary>
    bool EyeshotRenderer { get; set; }
    /// <summary>The zoom step of the perspective view.</summary>
    float PerspectiveZoomFactor { get; set; }
    /// <summary>The antialiasing grade (0: none).</summary>
    int AntialiasingGrade { get; set; }
    /// <summary>The zoom step of a turn of the mouse wheel.</summary>
    double MouseWheelZoomSpeed { get; set; }
    /// <summary>The tooltip that follows the mouse over the view (none: empty).</summary>
    string FloatingTooltip { get; set; }
    /// <summary>The index of the entity under the mouse cursor; -1 where there is none.</summary>
    int GetEntityUnderMouseCursor(Point mouseLocation);
    /// <summary>The entity at the index; null where there is none.</summary>
    IEntity GetEntity(int index);
    /// <summary>How many entities the view holds.</summary>
    int EntitiesCount { get; }
  }
}
