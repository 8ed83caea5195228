/*
 * Holds a result object with its Node and Lc labels, and keeps the point given to the constructor
 * in a private field.
 */
using CI.Geometry3D;

namespace GALVENO.Results
{
  public class NodeResults
  {
    IPoint3D node;

    public NodeResults(IPoint3D node)
    {
      this.node = node;
    }

    public string Node { get; set; }

    public string Lc { get; set; }

    public object Result { get; set; }
  }
}
