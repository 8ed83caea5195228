namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// How the renderer draws a region item.
  /// </summary>
  public enum RegionStrategyTypes
  {
    Simple,
    Complete,
    CompleteSimpleWithFemMesh,
    ShareExistingRegionStrategy,
  }
}
