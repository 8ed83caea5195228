using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A member segment of the connection: its cross-section, place on the reference line, direction, eccentricities, end behaviour and alignment.
  /// </summary>
  [DataContract]
  public class CreateSegmentCommandData : ConnectionPartDataBase
  {
    [DataMember]
    public int AlignedPlateIndex { get; set; }

    [DataMember]
    public PlateSideCode AlignedPlateSide { get; set; }

    [DataMember]
    public PlateIndexOfMember AlignedToPlate { get; set; }

    [DataMember]
    public PlateSideCode AlignedToPlateSide { get; set; }

    [DataMember]
    public AlignmentType Alignment { get; set; }

    [DataMember]
    public double AngleAlpha { get; set; }

    [DataMember]
    public double AngleBeta { get; set; }

    [DataMember]
    public string CrossSectionType { get; set; }

    [DataMember]
    public double DirVectX { get; set; }

    [DataMember]
    public double DirVectY { get; set; }

    [DataMember]
    public double DirVectZ { get; set; }

    [DataMember]
    public double EccentricityBeginX { get; set; }

    [DataMember]
    public double EccentricityBeginY { get; set; }

    [DataMember]
    public double EccentricityBeginZ { get; set; }

    [DataMember]
    public double EccentricityEndX { get; set; }

    [DataMember]
    public double EccentricityEndY { get; set; }

    [DataMember]
    public double EccentricityEndZ { get; set; }

    [DataMember]
    public double ForceAbsPosition { get; set; }

    [DataMember]
    public ForcesIn ForceIn { get; set; }

    [DataMember]
    public double InsertPointOnRefLine { get; set; }

    [DataMember]
    public double LCSYVectX { get; set; }

    [DataMember]
    public double LCSYVectY { get; set; }

    [DataMember]
    public double LCSYVectZ { get; set; }

    [DataMember]
    public double LCSZVectX { get; set; }

    [DataMember]
    public double LCSZVectY { get; set; }

    [DataMember]
    public double LCSZVectZ { get; set; }

    [DataMember]
    public double Length { get; set; }

    [DataMember]
    public bool MirrorY { get; set; }

    [DataMember]
    public bool MirrorZ { get; set; }

    [DataMember]
    public string OriginalModelId { get; set; }

    [DataMember]
    public PlacementDefinitionType PlacementDefinition { get; set; }

    [DataMember]
    public double RotationRx { get; set; }

    [DataMember]
    public ConModeler.ConnectionPlugIn.BeamSegmentModelType SegmentEndBehavior { get; set; }

    [DataMember]
    public int SupportCode { get; set; }

    [DataMember]
    public double TheoreticalLengthY { get; set; }

    [DataMember]
    public double TheoreticalLengthZ { get; set; }

    /// <summary>The name of the member's material, with which its section is looked up by name.</summary>
    [DataMember]
    public string MaterialName { get; set; }
  }
}
