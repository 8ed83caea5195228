namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The kind of results shown (StatusWrapper.TypeResults). The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum TypeResults {
  }
}
