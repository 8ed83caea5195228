namespace CI.GraphicModel
{
  public enum LinePattern
  {
    Solid,
    Plain = Solid,
  }
}
