using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A stiffener plate (Type: longitudinal, weaving or transverse) of the given Shape on a plate of
  /// a design member, at Xposition/Yposition, welded by Weld; the member app's operation
  /// (MemberLongStifViewModel). The shape parameters, rotations and pitches are lists, read by index.
  /// </summary>
  [DataContract]
  public class MemberLongitudinalStiffenerData : ConnectionCmdData
  {
    [DataMember]
    public string MemberPath { get; set; }

    [DataMember]
    public string PlatePath { get; set; }

    [DataMember]
    public double Thickness { get; set; }

    [DataMember]
    public PlateShapeCode Shape { get; set; }

    [DataMember]
    public ConnectionPartType Type { get; set; }

    [DataMember]
    public PositionCode Location { get; set; }

    [DataMember]
    public string PlateMaterialName { get; set; }

    [DataMember]
    public double Xposition { get; set; }

    [DataMember]
    public double Yposition { get; set; }

    [DataMember]
    public List<double> ShapeParams { get; set; } = new List<double>();

    [DataMember]
    public List<double> Rotations { get; set; } = new List<double>();

    [DataMember]
    public List<double> Pitches { get; set; } = new List<double>();

    [DataMember]
    public WeldData Weld { get; set; }

    /// <summary>The shape parameter at the index; 0 where the list holds fewer.</summary>
    public double GetShapeParams(int index) => ValueAt(ShapeParams, index);

    public double GetRotation(int index) => ValueAt(Rotations, index);

    public double GetPitch(int index) => ValueAt(Pitches, index);

    private static double ValueAt(List<double> values, int index)
    {
      return values != null && index >= 0 && index < values.Count ? values[index] : 0.0;
    }
  }
}
