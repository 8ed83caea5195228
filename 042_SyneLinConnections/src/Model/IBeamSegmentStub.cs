using CI.Geometry3D;
using SyneLin.Connections;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Beam that contains all parts of beam segment but is not part of the beam segment
  /// </summary>
  public interface IBeamSegmentStub : ICompoundConnectionPart
  {
    /// <summary>
    /// Returns the flag that the beam segment stub had been exploded into plates after CutPlates commad execuition
    /// If the geometry is snapped to the cut plate the beam segment will not be deleted but reduced to the part available for anchoring the connection plates
    /// </summary>
    bool IsExplodedToPlates { get; }

    /// <summary>
    /// The beam segment that is the origin for the stub
    /// </summary>
    IConnectedBeam ParentBeam { get; }
  }
}
