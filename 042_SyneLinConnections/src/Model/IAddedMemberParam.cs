using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of a member added onto a part of another member: the part and its edge it
  /// stands on, its position along and off that edge, its roll and its cross-section.
  /// </summary>
  public interface IAddedMemberParam
  {
    int OperationId { get; }

    string OperationName { get; }

    string OriginalModelId { get; }

    string ProfileName { get; }

    IConnectedBeam ConnectedBeam { get; }

    IConnectionPart ConnectedPart { get; }

    IConnectionPart Component { get; }

    ConnectionPartType PartType { get; }

    PositionCode PositionCode { get; }

    int EdgeIndex { get; }

    double HcsPosition { get; }

    double Length { get; }

    double RelativeDistance { get; }

    double RollAngle { get; }

    double LcsYVectX { get; }

    double LcsYVectY { get; }

    double LcsYVectZ { get; }

    double LcsZVectX { get; }

    double LcsZVectY { get; }

    double LcsZVectZ { get; }

    bool MirrorY { get; }

    bool MirrorZ { get; }
  }
}
