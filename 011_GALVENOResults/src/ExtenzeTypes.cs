/*
 * Provides IIdentSection implementations that tie a result to an element through ElemId, FemElemId
 * and FemElemPosX. Depending on the class, they also carry a Dx value, a list of points, a node
 * id, or a point with a local coordinate system. Each class keeps only the interface members it
 * needs, leaves the rest as no-ops returning zero, and builds a separate copy of its values in
 * Clone.
 */
using System.Collections.Generic;
using CI.Geometry3D;


namespace GALVENO.Results
{
  public class PointRes
  {
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
  }

  public class DxNLACalculation : IIdentSection
  {

    private double Dx;
    private IList<PointRes> points;

    public DxNLACalculation()
    {
      points = new List<PointRes>();
    }

    public double GetDx()
    {
      return Dx;
    }

    public IList<PointRes> Points
    {
      get { return points; }
    }

    private int myElemId;
    public int ElemId
    {
      get { return myElemId; }
      set { myElemId = value; }
    }

    public int FemElemId { get; set; }

    public float FemElemPosX { get;  set; }
    public void SetDx(double dx)
    {
      Dx = dx;
    }

    public void PlusDx(double dx)
    {
      Dx += dx;
    }

    /// <summary>
    /// Despite the shared name, this overload appends a point to Points and leaves Dx unchanged.
    /// </summary>
    public void SetDx(double x, double y, double z)
    {
      points.Add(new PointRes { X = x, Y = y, Z = z });
    }

    /// <summary>
    /// Copies Dx and the ids. Points is not carried over, so the clone's list starts empty.
    /// </summary>
    public IIdentSection Clone()
    {
      return new DxNLACalculation() { Dx = Dx, ElemId = ElemId, FemElemId = FemElemId, FemElemPosX = FemElemPosX };
    }
  }

  /// <summary>
  /// ElemId stores the node id here. The Dx members do nothing, and GetDx is always 0.
  /// </summary>
  public class NodeIdent : IIdentSection
  {
    int nodeId;

    public double GetDx()
    {
      return 0;
    }

    public int ElemId
    {
      get { return nodeId; }
      set { nodeId = value; }
    }

    public int FemElemId { get; set; }

    public float FemElemPosX { get; set; }

    public void SetDx(double dx)
    {

    }

    public void PlusDx(double dx)
    {

    }

    public void SetDx(double x, double y, double z)
    {

    }

    public IIdentSection Clone()
    {
      return new NodeIdent() { ElemId= ElemId, FemElemId = FemElemId, FemElemPosX= FemElemPosX};
    }
  }

  /// <summary>
  /// Holds one Dx value with the element ids, and PlusDx adds to it: SetDx(1.5) then PlusDx(0.5)
  /// gives GetDx() 2.0. The three-value SetDx is ignored.
  /// </summary>
  [System.Diagnostics.DebuggerDisplay("Elem {myElemId},Dx {Dx}")]
  public class DxBeam : IIdentSection
  {
    double Dx;
    int myElemId;
    public double GetDx()
    {
      return Dx;
    }
    public int ElemId
    {
      get
      {
        return myElemId;
      }
      set
      {
        myElemId = value;
      }
    }

    public int FemElemId { get; set;  }

    public float FemElemPosX { get; set; }

    public DxBeam()
    {
      Dx = 0;
      myElemId = 0;
    }
    public DxBeam(double dx)
    {
      Dx = dx;
      myElemId = 0;
    }
    /// <summary>
    /// A new position at 0 (064's RFEM result files make theirs this way).
    /// </summary>
    public static DxBeam New()
    {
      return new DxBeam();
    }
    /// <summary>
    /// The position: <see cref="GetDx"/> and <see cref="SetDx(double)"/>.
    /// </summary>
    public double dX
    {
      get { return Dx; }
      set { Dx = value; }
    }
    public void SetDx(double dx)
    {
      Dx = dx;
    }
    public void PlusDx(double dx)
    {
      Dx += dx;
    }

    public void SetDx(double x, double y, double z)
    {

    }

    public IIdentSection Clone()
    {
      return new DxBeam() { Dx = Dx, ElemId = ElemId, FemElemId = FemElemId, FemElemPosX = FemElemPosX };
    }

  }

  /// <summary>
  /// Stores a point through the three-value SetDx instead of a Dx. The single-value SetDx and
  /// PlusDx are ignored, and GetDx is 0.
  /// </summary>
  [System.Diagnostics.DebuggerDisplay("Elem {myElemId},Dx {Dx}")]
  public class LineSupDx : IIdentSection
  {
    public double X;
    public double Y;
    public double Z;
    int myElemId;

    public LineSupDx()
    {
      X = 0;
      myElemId = 0;
      LocalCoordinateSystem = null;
    }
    public double GetDx()
    {
      return 0;
    }
    public int ElemId
    {
      get
      {
        return myElemId;
      }
      set
      {
        myElemId = value;
      }
    }
    public int FemElemId { get; set; }

    public float FemElemPosX { get; set; }
    public void SetDx(double x)
    {

    }

    public void SetDx(double x, double y, double z)
    {
      X = x;
      Y = y;
      Z = z;
    }

    public ICoordSystemByVector LocalCoordinateSystem { get; set; }

    public void PlusDx(double dx)
    {
    }

    /// <summary>
    /// LocalCoordinateSystem is not copied, so the clone keeps the null its constructor sets.
    /// </summary>
    public IIdentSection Clone()
    {
      return new LineSupDx() { X = X, Z = Z, Y = Y, ElemId = ElemId, FemElemId = FemElemId, FemElemPosX = FemElemPosX };
    }

  }

  /// <summary>
  /// Elem and Node are separate from ElemId. Clone copies only Elem and Node, so the clone's
  /// ElemId, FemElemId and FemElemPosX are zero.
  /// </summary>
  public class FemIdent : IIdentSection
  {
    public int Elem { get; set; }

    public int Node { get; set; }

    public double GetDx()
    {
      return 0;
    }

    public void PlusDx(double dx)
    {
    }

    public void SetDx(double dx)
    {
    }

    public void SetDx(double x, double y, double z)
    {
    }

    public int ElemId { get; set; }

    public int FemElemId { get; set; }

    public float FemElemPosX { get; set; }

    public IIdentSection Clone()
    {
      return new FemIdent() { Elem = Elem, Node = Node };
    }


  }
}
