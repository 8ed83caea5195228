namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// What the construction stage pictures show. The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum ConstrStagePictType {
  }
}
