namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// How the members' cross-sections are drawn in the model picture. The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum TypeCssDrawing {
  }
}
