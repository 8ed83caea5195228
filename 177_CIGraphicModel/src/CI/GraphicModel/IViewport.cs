// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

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
    ViewportState ViewState { get; }
    ViewActionMode ViewActionMode { get; set; }
    ViewType TypeOfView { get; set; }
    DisplayTypeMode DisplayTypeMode { get; set; }
    void Add(IScene3D scene);
    void Clear();
    void ShowScene(IScene3D scene);
    void HideScene(IScene3D scene);
    void Invalidate();
    void RefreshScene();
    void ZoomFit();
    void ZoomFit(IList<object> entities, bool includeHidden);
    int[] GetAllCrossingEntities(Point mouseLocation, bool firstOnly, bool visibleOnly);
    List<IDrawEntity> GetAllDrawEntity(int[] entityIndexes);
  }
}
