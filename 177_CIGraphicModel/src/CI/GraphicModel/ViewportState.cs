namespace CI.GraphicModel
{
  public enum ViewportState
  {
    Standard,
    Viewing,
    Dragging,
    Editing,
    ObjectSelected,
    ContextMenu,
    WaitingForInput,
    WaitingForNextPointState,
    Disposed,
  }
}
