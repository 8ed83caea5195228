namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The projection in which a column is drawn. The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum ColumnProjection {
  }
}
