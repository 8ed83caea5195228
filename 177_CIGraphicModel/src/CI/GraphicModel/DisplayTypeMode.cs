namespace CI.GraphicModel
{
  public enum DisplayTypeMode
  {
    Rendered,
    Shaded,
    HiddenLinesRemoved,
    GhostAndLines,
    ModelIcon,
    /// <summary>The surfaces in their own colours (the gallery's picture mode where none was stored).</summary>
    ColorRendering,
  }
}
