namespace CI.GraphicModel
{
  /// <summary>
  /// The state of a viewport; its callers test single states bitwise (ContextMenu).
  /// </summary>
  [System.Flags]
  public enum ViewportState
  {
    Standard = 0,
    Viewing = 1,
    Dragging = 2,
    Editing = 4,
    ObjectSelected = 8,
    ContextMenu = 16,
    WaitingForInput = 32,
    WaitingForNextPointState = 64,
    Disposed = 128,
  }
}
