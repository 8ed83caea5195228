// The draw strategies of the 3D renderer. The renderer (the 3D viewer) is not rebuilt: a strategy
// turns what a presenter hands it into a draw entity that keeps the presenter's data, so the
// presenters' code runs; nothing is drawn to a screen.
using System;
using System.Windows.Media;
using CI.DataModel;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.GraphicModel.Strategy.SegmentStrategy;
using GALVENO.Presenter;

namespace GALVENO.PresentationStrategy
{
  /// <summary>
  /// A draw strategy of one strategy type: the entity it builds keeps the data, the presenter's
  /// model item and the colour the data gives.
  /// </summary>
  public class DrawStrategy : IDrawStrategy
  {
    public DrawStrategy(Enum typeStrategy)
    {
      TypeStrategy = typeStrategy;
    }

    public Enum TypeStrategy { get; }

    public CI.GraphicModel.IDrawEntity BuildDrawElement(object data)
    {
      if (data == null)
      {
        return null;
      }

      IModelItem item = (data as IPresenter)?.DataElement ?? data as IModelItem;
      Color color = data is IPointDrawStrategyData point ? point.Color
        : data is IDimensionDrawStrategyData dimension ? dimension.Color
        : data is ISegmentDrawStrategyData segment ? segment.Color
        : data is ICompleteDrawStrategyData region ? region.Color
        : data is CI.GraphicModel.IDrawStrategyData general ? general.Color
        : Colors.Gray;
      return new DrawEntity(data, item, color);
    }
  }
}
