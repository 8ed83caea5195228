/*
 * Declares what a connected beam position exposes: identifiers, a connection point, a direction
 * line toward the connection, a matrix, and the beam itself.
 */
using CI.Geometry3D;


using SyneLin.Connections.Model;

namespace SyneLin.Connections.Topology
{
  public interface IConnectedBeamPosition
  {
    int Id { get; }

    int OperationId { get; }

    IPoint3D ConnectionPoint { get; }

    double PositionOnRefLine { get; }

    StraightLine GetToConnectionDir();

    /// <summary>
    /// Unlike most members here, this flag and IdBeam are settable.
    /// </summary>
    bool IsReverseOrientation { get; set; }

    IMatrix44 LCS { get; }
    int IdBeam { get; set; }
    string ConnectedBeamName { get; }

    IConnectedBeam Beam { get; }
  }
}
