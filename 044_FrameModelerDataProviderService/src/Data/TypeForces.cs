namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The internal forces that the result pictures show (StatusWrapper.TypeForces, UserTypeForces). The ribbon groups' views that name its values are not in the tree.
  /// </summary>
  public enum TypeForces {
  }
}
