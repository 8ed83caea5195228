namespace CI.GraphicModel
{
  public enum ViewType
  {
    Top,
    TopView,
    Bottom,
    Front,
    FrontView,
    Back,
    Left,
    LeftView,
    Right,
    Isometric,
    IsometricView,
    ViewIsometric,
    Axo,
    Axonometric,

    // Values that files of another version name (ConnEditorItem): appended, so stored numbers keep theirs.
    ISO1AxoLHReverse,
    ISO2AxoLHReverse,
  }
}
