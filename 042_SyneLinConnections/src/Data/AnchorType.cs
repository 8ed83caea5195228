namespace SyneLin.Connections.Data
{
  public enum AnchorType
  {
    Undefined,
    Straight,
    Standard,
    WasherPlateCircular,
    WasherPlateRectangular,
    WeldMushroomHead,
    StraightAnchor,
    Rebar
  }
}
