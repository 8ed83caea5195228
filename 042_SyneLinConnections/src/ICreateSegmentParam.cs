using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
  /// <summary>
  /// The parameters a member segment of a connection is made with: its cross-section, its place
  /// on the reference line, direction, eccentricities, end behaviour and alignment to a plate of
  /// another member.
  /// </summary>
  public interface ICreateSegmentParam
  {
    int OperationId { get; }

    string Name { get; }

    string OriginalModelId { get; }

    string CrossSectionType { get; }

    double CssWidth { get; }

    double CssHeight { get; }

    double FlangeThickness { get; }

    double WebThickness { get; }

    string MaterialName { get; }

    double InsertPointOnRefLine { get; }

    double RigidLinkX { get; }

    double RigidLinkY { get; }

    double RigidLinkZ { get; }

    PlacementDefinitionType PlacementDefinition { get; }

    double LCSYVectX { get; }

    double LCSYVectY { get; }

    double LCSYVectZ { get; }

    double LCSZVectX { get; }

    double LCSZVectY { get; }

    double LCSZVectZ { get; }

    double DirVectX { get; }

    double DirVectY { get; }

    double DirVectZ { get; }

    double AngleAlpha { get; }

    double AngleBeta { get; }

    double EccentricityBeginX { get; }

    double EccentricityBeginY { get; }

    double EccentricityBeginZ { get; }

    double EccentricityEndX { get; }

    double EccentricityEndY { get; }

    double EccentricityEndZ { get; }

    double Length { get; }

    BeamSegmentEndFlags SegmentEndBehavior { get; }

    double RotationRx { get; }

    double TheoreticalLengthY { get; }

    double TheoreticalLengthZ { get; }

    bool MirrorZ { get; }

    bool MirrorY { get; }

    double ForceAbsPosition { get; }

    ForcesIn ForceIn { get; }

    bool IsActive { get; }

    AlignmentType Alignment { get; }

    int AlignedPlateIndex { get; }

    PlateIndexOfMember AlignedToPlate { get; }

    PlateSideCode AlignedPlateSide { get; }

    PlateSideCode AlignedToPlateSide { get; }

    System.Windows.Media.Media3D.Vector3D GetDirVector();
  }
}
