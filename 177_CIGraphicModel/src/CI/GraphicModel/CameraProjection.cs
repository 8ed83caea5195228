namespace CI.GraphicModel
{
  public enum CameraProjection
  {
    Perspective,
    Parallel,
    Orthographic,
  }
}
