using CI.Geometry3D;
using System.Collections.Generic;
using SyneLin.Connections;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Beam segment in the joint with its cross section, cuts, stub, supported edges and force
  /// settings.
  /// </summary>
  public interface IConnectedBeam : ICompoundConnectionPart
  {
    /// <summary>
    /// Gets of sets the cross section of the beam segment
    /// </summary>
    ICrossSection CrossSection { get; set; }

    /// <summary>
    /// Gets of sets the connection point of the beam segment
    /// </summary>
    IPoint3D ConnectionPoint { get; set; }

    /// <summary>
    /// Gets of sets the reference line of the beam segment
    /// </summary>
    IPolyLine3D ReferenceLine { get; set; }

    double PositionOnRefLine { get; }

    /// <summary>
    /// Gets or sets relative position on reference line of beam. The value is in range 0.0 - 1.0
    /// </summary>
    double CalculatedPinPosition { get; set; }

    /// <summary>
    /// The list has no setter, so cuts are added or removed through the list itself and never by
    /// replacing it.
    /// </summary>
    IList<ICut> Cuts { get; }

    /// <summary>
    /// Stub of point of the beam
    /// </summary>
    IBeamSegmentStub Stub { get; }

    IList<SupportedEdge> SupportedEdges { get; set; }

    /// <summary>
    /// Gets or sets the bounding box of the beam
    /// </summary>
    ICircumscribedBox BoundingBoxInLcs{ get; set; }

    /// <summary>
    /// Gets the static behavior of the beam segemnt
    /// </summary>
    BeamSegmentEndFlags StaticBehavior { get; }

    /// <summary>
    /// Gets or sets if the beam is bearing member
    /// </summary>
    bool IsBearingMember { get; set; }

    /// <summary>
    /// Gets the direction vector from the reference line to the connection point
    /// </summary>
    StraightLine GetToConnectionDir();

    /// <summary>
    /// Returns physical properties of the beam from the FEA model
    /// </summary>
    IBeamProperties GetBeamProperties();

    /// <summary>
    /// Stub has no setter, so in this contract SetStub is the only way to assign it.
    /// </summary>
    void SetStub(IBeamSegmentStub stub);

    /// <summary>
    /// Returns or sets the original id of the model for which the data were received
    /// </summary>
    string OriginalModelId { get; set; }

    /// <summary>
    /// Reset bea, direction to 0,0,0
    /// </summary>
    void ResetDirection();

    /// <summary>
    /// Flags value; a beam may carry several kinds, so test bits with HasFlag rather than equality.
    /// </summary>
    BeamType BeamType { get; set; }
    
    ForcesIn ForcesIn { get; set; }
    
    double ForcesAbsPosition { get; set; }
    
    bool IsAutomaticLength { get; set; }
    
    IList<ISolidBlock> Solids { get; set; }
    
    /// <summary>
    /// A list, so the order of the modifications is kept.
    /// </summary>
    IList<SolidModification> ModificationSequence { get; set; }
    
    /// <summary>The parameters of the operation that made the member.</summary>
    object Parameters { get; set; }

    /// <summary>Whether the member's section is a closed tube, round or rectangular.</summary>
    bool IsHollowSection();

    /// <summary>Whether the member's section is a round tube.</summary>
    bool IsTube();

    /// <summary>Whether the member is a solid round bar.</summary>
    bool IsRod();

    /// <summary>Whether the member is of timber.</summary>
    bool IsTimberSection();

    /// <summary>Whether the member's section is an angle.</summary>
    bool IsWingel();

    /// <summary>Whether the member's section is a channel.</summary>
    bool IsU();

  }
}
