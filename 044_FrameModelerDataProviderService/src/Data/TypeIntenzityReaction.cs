namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// Whether and how the reactions' intensity is shown. The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum TypeIntenzityReaction {
  }
}
