namespace CI.GraphicModel.Mesh
{
  /// <summary>
  /// The vertices of a mesh face, in order.
  /// </summary>
  public enum FaceNodeIndexes
  {
    NodeA,
    NodeB,
    NodeC,
    NodeD,
  }
}
