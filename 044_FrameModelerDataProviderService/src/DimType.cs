namespace FrameModeler.DataProviderService {
  /// <summary>
  /// How the dimension lines of the pictures are drawn (FramePictureSetupData.DimType). The views
  /// that name its values are not in the tree.
  /// </summary>
  public enum DimType {
  }
}
