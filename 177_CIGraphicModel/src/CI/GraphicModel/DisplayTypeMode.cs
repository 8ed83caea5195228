namespace CI.GraphicModel
{
  public enum DisplayTypeMode
  {
    Rendered,
    Shaded,
    HiddenLinesRemoved,
    GhostAndLines,
    ModelIcon,
  }
}
