namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// Which fatigue internal forces are shown. The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum TypeFatigue {
  }
}
