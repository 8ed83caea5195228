namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// Whether the solver's or the design internal forces are shown. The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum SolverDimensionalIF {
  }
}
