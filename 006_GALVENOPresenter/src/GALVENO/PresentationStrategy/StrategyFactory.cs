// The draw strategies of the 3D renderer. The renderer (the 3D viewer) is not rebuilt: a strategy
// turns what a presenter hands it into a draw entity that keeps the presenter's data, so the
// presenters' code runs; nothing is drawn to a screen.
using System;

namespace GALVENO.PresentationStrategy
{
  /// <summary>
  /// Hands out the draw strategy of each kind of item by its strategy type.
  /// </summary>
  public static class StrategyFactory
  {
    public static IDrawStrategy GetPointStrategy(Enum typeStrategy) => new DrawStrategy(typeStrategy);

    public static IDrawStrategy GetSegmentStrategy(Enum typeStrategy) => new DrawStrategy(typeStrategy);

    public static IDrawStrategy GetPolyLineStrategy(Enum typeStrategy) => new DrawStrategy(typeStrategy);

    public static IDrawStrategy GetRegionStrategy(Enum typeStrategy) => new DrawStrategy(typeStrategy);

    public static IDrawStrategy GetGridStrategy(Enum typeStrategy) => new DrawStrategy(typeStrategy);
  }
}
