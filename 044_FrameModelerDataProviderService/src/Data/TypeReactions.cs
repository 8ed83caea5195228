namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The support reactions that the result pictures show. The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum TypeReactions {
  }
}
