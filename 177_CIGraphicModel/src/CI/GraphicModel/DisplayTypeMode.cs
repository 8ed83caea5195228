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

    // Values that files of another version name (ConnEditorItem): appended, so stored numbers keep theirs.
    UseOpaqueModes,
  }
}
