namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// Whether the total or the ideal internal forces are shown. The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum CelkoveIdealniIF {
  }
}
