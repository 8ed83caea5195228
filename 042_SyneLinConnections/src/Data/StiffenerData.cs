using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// Stiffeners of a member, placed along it or at another part, with an optional cap plate.
  /// </summary>
  [DataContract]
  public class StiffenerData : PlateDataBase
  {
    [DataMember]
    public SyneLin.OpenModel.Parameters.NumberGroups CapPlateOffset { get; set; }

    [DataMember]
    public bool ChamferCorners { get; set; }

    [DataMember]
    public double ChamferSize { get; set; }

    [DataMember]
    public double Delta { get; set; }

    [DataMember]
    public double Gap { get; set; }

    [DataMember]
    public bool IsCapPlate { get; set; }

    [DataMember]
    public PositionCode Location { get; set; }

    [DataMember]
    public string MemberPath { get; set; }

    [DataMember]
    public int NumberOfStiffeners { get; set; }

    [DataMember]
    public double OffsetBottom { get; set; }

    [DataMember]
    public double OffsetTop { get; set; }

    [DataMember]
    public double PosOnMember { get; set; }

    [DataMember]
    public PlateSideCode ReferenceBoundingBoxSide { get; set; }

    [DataMember]
    public string ReferenceEntityPath { get; set; }

    [DataMember]
    public string ReferenceMemberPath { get; set; }

    [DataMember]
    public AddedMemberPartCode RemainingPart { get; set; }

    [DataMember]
    public double Rotation { get; set; }

    [DataMember]
    public double StiffenerWidth { get; set; }

    [DataMember]
    public double TubeCircStiffDiam { get; set; }

    [DataMember]
    public double TubeRectStiffHeight { get; set; }

    [DataMember]
    public double TubeRectStiffRotation { get; set; }

    [DataMember]
    public double TubeRectStiffWidth { get; set; }

    [DataMember]
    public PlateShapeCode TubeStiffShape { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
