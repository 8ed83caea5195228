/*
 * Records one extreme result value found at a point on a 2D member part, together with its MinMax
 * flag, node id, index and whether the point is a node; MinMaxValueNode adds the NodeValue kind of
 * the value. Only the part's id survives serialization, because the part reference is marked
 * NonSerialized, so Part is null after loading until SetPart is called.
 * ResultMinMaxValuesNodeSerializable flattens the nested data of a ResultMinMaxValuesNode, keyed
 * by NodeValue and then by int, into lists of KeyValuePair in Capture and rebuilds dictionaries
 * from them in Restore.
 */
#region using

using System;
using CSS = System.Threading.Thread;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using SyneLin.DRDesign;

using SyneLin;

#endregion

namespace SyneLin.DRDesignCalculator.Result
{
  #region type

  #region class declaration

  [Serializable]
  public class MinMaxValueNodeBase
  {
    #region data

    /// <summary>
    /// Read bitwise by IsMinimum and IsMaximum rather than compared for equality.
    /// </summary>
    private MinMax minmax;
    
    /// <summary>
    /// Odkaz na část když se načta z Perstu tak tady je null !!
    /// </summary>
    [NonSerialized]
    private MemberPart2D part;

    /// <summary>
    /// Kept next to part so the part can still be identified after deserialization, when part is
    /// null.
    /// </summary>
    private int partId;

    private Point point;
    private double value;
    private int nodeId;
    private bool isNode;
    private int index;
    #endregion

    #region constructor

    /// <summary>
    /// part must not be null here, because its Id is read at once.
    /// </summary>
    public MinMaxValueNodeBase(MemberPart2D part, MinMax minmax, Point point, double value, int nodeId, bool isNode, int index)
    {
      #region code
      this.part = part;
      partId = part.Id;
      this.minmax = minmax;
      this.point = point;
      this.value = value;
      this.nodeId = nodeId;
      this.isNode = isNode;
      this.index = index;
      #endregion
    }

    /// <summary>
    /// Copy constructor 
    /// </summary>
    public MinMaxValueNodeBase(MinMaxValueNodeBase obj)
    {
      #region code 
      // The copy refers to the same part instance as the source; Point is a struct, so its value
      // is copied.
      this.part = obj.part;
      this.partId = obj.partId;
      this.minmax = obj.minmax;
      this.point = obj.point;
      this.value = obj.value;
      this.nodeId = obj.nodeId;
      this.isNode = obj.isNode;
      this.index = obj.index;
      #endregion
    }
    #endregion

    #region public

    public bool IsMinimum
    {
      get
      {
        #region code
        // True whenever the Min bit is set, whatever other bits minmax also carries.
        return (minmax & MinMax.Min) == MinMax.Min;
        #endregion
      }
    }

    public bool IsMaximum
    {
      get
      {
        #region code
        return (minmax & MinMax.Max) == MinMax.Max;
        #endregion
      }
    }

    public MemberPart2D Part
    {
      get
      {
        #region code
        return part;
        #endregion
      }
    }

    internal int PartId
    {
      get { return partId; }
    }

    public Point Point
    {
      get
      {
        #region code
        return point;
        #endregion
      }
    }

    public double Value
    {
      get
      {
        #region code
        return value;
        #endregion
      }
    }

    public int NodeId
    {
      get
      {
        #region code
        return nodeId;
        #endregion
      }
    }

    public bool IsNode
    {
      get
      {
        #region code
        return isNode;
        #endregion
      }
    }

    public int Index
    {
      get
      {
        #region code
        return index;
        #endregion
      }
    }
    #endregion

    #region internal

    /// <summary>
    /// Lets the min/max classification change after construction; IsMinimum and IsMaximum follow
    /// the new value.
    /// </summary>
    internal void SetMinMax(MinMax minmax)
    {
      this.minmax = minmax;
    }

    /// <summary>
    /// Reattaches the part reference, for example after deserialization; partId is not updated
    /// here.
    /// </summary>
    internal void SetPart(MemberPart2D part)
    {
      this.part = part;
    }

    #endregion

  }
  #endregion

  #region class declaration

  [Serializable]
  public class MinMaxValueNode : MinMaxValueNodeBase
  {
    #region data

    private NodeValue valueType;
    #endregion

    #region constructor

    public MinMaxValueNode(MemberPart2D part, MinMax minmax, Point point, double value, NodeValue valueType, int nodeId, bool isNode,
      int index)
      : base(part, minmax, point, value, nodeId, isNode, index)
    {
      #region code
      this.valueType = valueType;
      #endregion
    }
    /// <summary>
    /// Copy constructor 
    /// </summary>
    public MinMaxValueNode(MinMaxValueNode obj) : base(obj)
    {
      #region code 
      this.valueType = obj.valueType;
      #endregion
    }
    #endregion

    #region public
    public NodeValue ValueType
    {
      get
      {
        #region code
        return valueType;
        #endregion
      }
    }
    #endregion

  }
  #endregion

  #region class declaration

  [Serializable]
  [Obsolete]
  internal class ResultMinMaxValuesNodeSerializable
  {
    #region data

    private int index;
    /// <summary>
    /// Mirrors the nested map as lists of pairs: NodeValue, then an int key, then the list of nodes
    /// for that key.
    /// </summary>
    private List<KeyValuePair<NodeValue, List<KeyValuePair<int, List<MinMaxValueNode>>>>> data;
    #endregion
    #region constructor


    public ResultMinMaxValuesNodeSerializable()
    {
    }
    #endregion

    #region public
    /// <summary>
    /// A null obj leaves index and data as they were; otherwise data is rebuilt from scratch with
    /// new lists that hold the same node instances.
    /// </summary>
    public void Capture(ResultMinMaxValuesNode obj)
    {
      if (obj == null)
        return;

      index = obj.Index;
      data = new List<KeyValuePair<NodeValue, List<KeyValuePair<int, List<MinMaxValueNode>>>>>();

      foreach (var pair in obj.GetData())
      {
        var pair2 = new List<KeyValuePair<int, List<MinMaxValueNode>>>();

        foreach (var pair3 in pair.Value)
        {
          var list = new List<MinMaxValueNode>();
          foreach (var mm in pair3.Value)
          {
            list.Add(mm);
          }

          pair2.Add(new KeyValuePair<int, List<MinMaxValueNode>>(pair3.Key, list));
        }

        var pair5 = new KeyValuePair<NodeValue, List<KeyValuePair<int, List<MinMaxValueNode>>>>(pair.Key, pair2);
        data.Add(pair5);
      }
    }

    /// <summary>
    /// Does nothing when Capture was never run with a non-null source or when obj is null; an int
    /// key repeated inside one entry makes Dictionary.Add throw.
    /// </summary>
    public void Restore(ResultMinMaxValuesNode obj) 
    {
      if (data == null || obj == null)
        return;

      foreach (var pairs in data)
      {
        var dictTmp = new Dictionary<int, IList<MinMaxValueNode>>();
        foreach (var pairm in pairs.Value)
        {
          // Each restored list is a new list, so obj does not share list instances with this
          // object.
          var lst = pairm.Value.ToList();
          dictTmp.Add(pairm.Key, lst);
        }

        obj.GetData().Add(pairs.Key, dictTmp);
      }
    }

    #endregion

  }
  #endregion

  #endregion
}
