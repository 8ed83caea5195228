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
    NoBending    = 0x20,

    // Values that files of another version name (AddSupports, ConnectionDataManagerProvider, ConnectionModelChecker, Helper): appended, so stored numbers keep theirs.
    Continuous = 0x40,
    FixedEnd = 0x80,
    Free = 0x100,
    HingedMx = 0x200,
    HingedMy = 0x400,
    HingedMyZ = 0x800,
    N = 0x1000,
    None = 0x2000,
    SupportFixed = 0x4000,
    TiedMz = 0x8000,
    Vy = 0x10000,
    Vz = 0x20000,
    CS = 0x40000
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
    SolidBeam = Solid,

    // Values that files of another version name (AddAddedBeams, AddBeams, AddParts, AddPlateResults, AddPlates, CheckDispatcher.ContactDeformation, ConDataProviderService.ParametersLoads, ConDataProviderService.SceneData, ConnectionExporter, ConnectionModelChecker): appended, so stored numbers keep theirs.
    Cut = 0x40,
    Infinite = 0x80,
    NegativeObject = 0x100,
    Ring = 0x200,
    ShearLug = 0x400,
    Stiffener = 0x800,
    TimberSection = 0x1000,
    Weld = 0x2000,
    Operation = 0x4000,
    Primary = 0x8000,

    // Values that files of another version name (CutBeamLibCmd, CutPlateCmd, LineSupportLibCmd; CLEAT and SOLID are the member kinds of those names): appended, so stored numbers keep theirs.
    CLEAT = Cleat,
    SOLID = Solid,
    CompressedTimber = 0x10000,
    OtherPart = 0x20000
  }
}
