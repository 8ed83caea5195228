// Result values on the finite-element mesh that the result views colour. Plain data: the renderer
// that paints them is not rebuilt.
using System.Collections.Generic;
using System.Linq;

namespace CI.GraphicModel.Mesh
{
  /// <summary>
  /// The result values at the nodes (vertices) of one mesh element, in vertex order.
  /// </summary>
  public abstract class ElementValuesBase
  {
    private readonly List<NodeValue> nodes = new List<NodeValue>();

    protected ElementValuesBase(int count)
    {
      for (int i = 0; i < count; i++)
      {
        nodes.Add(new NodeValue(-1, 0));
      }
    }

    /// <summary>The values in vertex order.</summary>
    public IList<double> Values => nodes.Select(n => n.Value).ToList();

    public IEnumerable<NodeValue> AllValues => nodes;

    /// <summary>The value at a vertex; setting one past the last vertex adds vertices up to it.</summary>
    public double this[int index]
    {
      get => nodes[index].Value;
      set => At(index).Value = value;
    }

    public double GetNodalValue(int index) => nodes[index].Value;

    public NodeValue GetValue(int index) => nodes[index];

    /// <summary>The value at the element's node of that id (its <see cref="BaseValue.Ident"/>), as the
    /// averaging of the nodes' values sets it; a node the element lacks is left alone.</summary>
    public void SetValue(int ident, double value)
    {
      foreach (NodeValue node in nodes.Where(n => n.Ident == ident))
      {
        node.Value = value;
      }
    }

    public void SetValue(int index, NodeValue value)
    {
      At(index);
      nodes[index] = value;
    }

    public void SetVertexValue(int index, NodeValue value) => SetValue(index, value);

    public void SetVertexValue(int index, double value) => At(index).Value = value;

    private NodeValue At(int index)
    {
      while (nodes.Count <= index)
      {
        nodes.Add(new NodeValue(-1, 0));
      }
      return nodes[index];
    }
  }
}
