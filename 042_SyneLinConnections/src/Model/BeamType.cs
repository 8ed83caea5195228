using System;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Flags enum; Do-not flags remove directions and combine with Supported, Rod and NoBending.
  /// </summary>
  [DataContract]
  [Flags]
  public enum BeamSegmentEndFlags
  {
    /// <summary>
    /// Zero value, so HasFlag(AllDirActive) is always true; compare the whole value to zero
    /// instead.
    /// </summary>
    AllDirActive = 0,
    DoNotActDirX = 0x01, 
    DoNotActDirY = 0x02,
    DoNotActDirZ = 0x04,
    Supported    = 0x08,
    Rod          = 0x10,
    NoBending    = 0x20
  }

  /// <summary>
  /// Flags, so kinds combine, e.g. Structural | Stub gives 0x05.
  /// </summary>
  [Flags]
  public enum BeamType : int
  {
    NotSet   = 0x00, 
    /// <summary>
    /// Beam used in concept of structural model
    /// </summary>
    Structural = 0x01,
    /// <summary>
    /// Beam added into connection to build connection using structural part
    /// </summary>
    Added = 0x02,
    /// <summary>
    /// Connection beam stub 
    /// </summary>
    Stub = 0x04,
    /// <summary>
    /// Connection cleat 
    /// </summary>
    Cleat = 0x08,
    /// <summary>
    /// Connection shear iron 
    /// </summary>
    ShearIron = 0x10,
    /// <summary>
    /// Connection solid for E2O models 
    /// </summary>
    Solid = 0x20,
    /// <summary>
    /// Another name of <see cref="Solid"/>: the cost estimators' name of the solid beam
    /// </summary>
    SolidBeam = Solid
  }
}
