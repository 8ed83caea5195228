namespace GALVENO.Graph2D
{
  /// <summary>
  /// Common base of the 2D graph presenters (GraphPresenter and GraphPresenter10000). Each
  /// presenter holds its own data, pens and drawing; the base only joins them under one type.
  /// </summary>
  public abstract class GraphPresenterBase
  {
  }
}
