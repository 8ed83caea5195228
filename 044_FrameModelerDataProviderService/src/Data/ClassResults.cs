namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The class of results shown. The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum ClassResults {
  }
}
