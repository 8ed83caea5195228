namespace CI.GraphicModel
{
  public enum ViewActionMode
  {
    None,
    Default,
    Normal,
    Select,
    ClusterSelect,
    Zoom,
    ZoomWin,
    WindowZoom,
    CameraZoomWin,
  }
}
