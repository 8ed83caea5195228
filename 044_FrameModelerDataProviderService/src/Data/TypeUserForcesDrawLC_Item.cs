namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// How the user-defined forces of a load case item are drawn. The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum TypeUserForcesDrawLC_Item {
  }
}
