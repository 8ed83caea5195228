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
  }
}
