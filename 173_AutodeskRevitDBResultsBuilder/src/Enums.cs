using System;

namespace Autodesk.Revit.DB.ResultsBuilder
{
  /// <summary>
  /// Each package type is its own bit, so types combine with |; Static | Seismic is 0x5. All is
  /// 0x3F, the OR of the six bits 0x1 to 0x20. A new type needs the next bit, 0x40, and All must
  /// grow to match.
  /// </summary>
  [Flags]
  public enum ResultsPackageTypes : int
  {
    None = 0x0,

    Static = 0x1,

    RequiredReinforcement = 0x2,

    Seismic = 0x4,

    Energy = 0x8,

    SteelRatio = 0x10,

    Gravity = 0x20,

    All = 0x3F,
  }

  public enum MeasurementDependencyType : int
  {
    Unknown = 0,

    LoadCaseDependent = 1,

    LoadCaseIndependent = 2,
    
    /// <summary>
    /// Any is 3, the bitwise OR of 1 and 2, so an &amp; test against either dependency value
    /// matches it.
    /// </summary>
    Any = LoadCaseDependent | LoadCaseIndependent
  }

  public enum MeasurementResultType : int
  {
    Unknown = 0,
    
    Scalar = 1,
    
    Bar = 2,
    
    Surface = 3,
    
    Domain = 4,
    
    Vector = 5,

    VectorBar = 6,

    VectorSurface = 7,

    LineSurface = 8,

    /// <summary>
    /// The package's names of the surface results and of the results on a surface's lines.
    /// </summary>
    SurfaceResult = Surface,

    ControlLineResult = LineSurface,
  }

  /// <summary>
  /// Values after Unknown are implicit: Available 1, OutOfDate 2, AvailableRemotely 3. Inserting a
  /// member renumbers the ones after it.
  /// </summary>
  public enum ResultsStatus : int
  {
    /// <summary>
    /// The names the package's writer (Final) and the Revit link (Finished) give to written results.
    /// </summary>
    Final = Available,

    Finished = Available,

    Unknown = 0,
    
    Available,
    
    OutOfDate,

    /// <summary>
    /// Results are available remotely only.
    /// </summary>
    AvailableRemotely
  }

  /// <summary>
  /// Imperial is 1 and Metric is 2 only because of their order after Unknown.
  /// </summary>
  public enum UnitsSystem : int
  {
    /// <summary>
    /// The Revit link's name of the metric system.
    /// </summary>
    SI = Metric,

    /// <summary>
    /// Unitless, default value if the results are not defined for the results 
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Unit system in feet and inches
    /// </summary>
    Imperial,
    
    /// <summary>
    /// Unit system in meters
    /// </summary>
    Metric
  }

  /// <summary>
  /// Domain codes sit in 10000 to 10011, apart from the linear codes (1001 to 1044) and node codes
  /// (2001 to 2004). Surface codes reuse 1 to 39, so a bare number names a kind only once its enum
  /// is known.
  /// </summary>
  public enum DomainResultType : int
  {
    Unknown = 0,

    X = 10000,

    Y = 10001,

    Z = 10002,

    XN = 10003,

    YN = 10004,

    ZN = 10005,

    XL = 10006,

    YL = 10007,

    ZL = 10008,

    XR = 10009,

    YR = 10010,

    ZR = 10011
  }

  public enum SurfaceGraphDirectionType : int
  {
    Unknown = 0,

    Default = 1,

    CustomLocalPlane = 2,

    [Obsolete("Use CustomLocalPlane")]
    SpecifiedDirectionX = 2
  }

  /// <summary>
  /// Codes run unbroken from 1001 to 1044. New kinds go after 1044 so that stored or exchanged
  /// codes keep their meaning.
  /// </summary>
  public enum LinearResultType : int
  {
    Unknown = 0,

    /// <summary>
    /// Bending in x plane.
    /// </summary>
    Mx = 1001,

    /// <summary>
    /// Bending in y plane.
    /// </summary>
    My = 1002,

    /// <summary>
    /// Bending in z plane.
    /// </summary>
    Mz = 1003,

    /// <summary>
    /// Axial compression or tension.
    /// </summary>
    Fx = 1004,

    /// <summary>
    /// Shear in y direction.
    /// </summary>
    Fy = 1005,

    /// <summary>
    /// Shear in z direction.
    /// </summary>
    Fz = 1006,

    /// <summary>
    /// Displacement in x direction.
    /// </summary>
    Ux = 1007,

    /// <summary>
    /// Displacement in y direction.
    /// </summary>
    Uy = 1008,

    /// <summary>
    /// Displacement in z direction.
    /// </summary>
    Uz = 1009,

    /// <summary>
    /// Rotation about x-axis.
    /// </summary>
    Rx = 1010,

    /// <summary>
    /// Rotation about y-axis.
    /// </summary>
    Ry = 1011,

    /// <summary>
    /// Rotation about z-axis.
    /// </summary>
    Rz = 1012,

    /// <summary>
    /// Redudction coefficient for bending about y-axis.
    /// </summary>
    Ky = 1013,

    /// <summary>
    /// Redudction coefficient for bending about z-axis.
    /// </summary>
    Kz = 1014,

    /// <summary>
    /// Maximum stress.
    /// </summary>
    Smax = 1015,

    /// <summary>
    /// Minimum stress.
    /// </summary>
    Smin = 1016,

    /// <summary>
    /// Y bending moment at maximum stress.
    /// </summary>
    SmaxMy = 1017,

    /// <summary>
    /// Z bending moment at maximum stress.
    /// </summary>
    SmaxMz = 1018,

    /// <summary>
    /// Y bending moment at minimum stress.
    /// </summary>
    SminMy = 1019,

    /// <summary>
    /// Z bending moment at minimum stress.
    /// </summary>
    SminMz = 1020,

    /// <summary>
    /// Derivative of axial force in the global X direction.
    /// </summary>
    SFx = 1021,

    /// <summary>
    /// Derivative of shear in the global Y direction.
    /// </summary>
    ShearY = 1022,

    /// <summary>
    /// Derivative of shear in the global Z direction.
    /// </summary>
    ShearZ = 1023,

    /// <summary>
    /// Required top reinforcement.
    /// </summary>
    AsTop = 1024,

    /// <summary>
    /// Required bottom reinforcement.
    /// </summary>
    AsBottom = 1025,

    /// <summary>
    /// Required left reinforcement.
    /// </summary>
    AsLeft = 1026,

    /// <summary>
    /// Required right reinforcement.
    /// </summary>
    AsRight = 1027,

    /// <summary>
    /// Reaction torque about X-axis.
    /// </summary>
    ReactionMx = 1028,

    /// <summary>
    /// Reaction torque about Y-axis.
    /// </summary>
    ReactionMy = 1029,

    /// <summary>
    /// Reaction torque about Z-axis.
    /// </summary>
    ReactionMz = 1030,

    /// <summary>
    /// Reaction force in X direction.
    /// </summary>
    ReactionFx = 1031,

    /// <summary>
    /// Reaction force in Y direction.
    /// </summary>
    ReactionFy = 1032,

    /// <summary>
    /// Reaction force in Z direction.
    /// </summary>
    ReactionFz = 1033,

    LineLoadX = 1034,

    LineLoadY = 1035,

    LineLoadZ = 1036,

    PointLoadX = 1037,

    PointLoadY = 1038,

    PointLoadZ = 1039,

    ReductionCoefficient = 1040,

    LineReactionX = 1041,
    
    LineReactionY = 1042,
    
    LineReactionZ = 1043,

    TransverseDensity = 1044
  }

  /// <summary>
  /// Node codes run from 2001 to 2004, apart from the other result kinds.
  /// </summary>
  public enum NodeResultType : int
  {
    Unknown = 0,
    
    Moment = 2001,

    Force = 2002,

    Displacement = 2003,
    
    Rotation = 2004
  }

  /// <summary>
  /// Surface codes run unbroken from 1 to 39. Add new ones after 39 so existing codes stay valid.
  /// </summary>
  public enum SurfaceResultType : int
  {
    Unknown = 0,

    /// <summary>
    /// Mxx
    /// </summary>
    Mxx = 1,

    /// <summary>
    /// Myy
    /// </summary>
    Myy = 2,

    /// <summary>
    /// Mxy
    /// </summary>
    Mxy = 3,

    /// <summary>
    /// Fxx
    /// </summary>
    Fxx = 4,

    /// <summary>
    /// Fyy
    /// </summary>
    Fyy = 5,

    /// <summary>
    /// Fxy
    /// </summary>
    Fxy = 6,

    /// <summary>
    /// Dx
    /// </summary>
    UX = 7,

    /// <summary>
    /// Dy
    /// </summary>
    UY = 8,

    /// <summary>
    /// Dz
    /// </summary>
    UZ = 9,

    /// <summary>
    /// Ux
    /// </summary>
    RX = 10,

    /// <summary>
    /// Uy
    /// </summary>
    RY = 11,

    /// <summary>
    /// Uz
    /// </summary>
    RZ = 12,

    Qxx = 13,

    Qyy = 14,

    K = 15,

    AxxTop = 16,

    AxxBottom = 17,

    AyyTop = 18,

    AyyBottom = 19,

    Sxx = 20,

    Syy = 21,

    Sxy = 22,

    Txx = 23,

    Tyy = 24,

    ReactionMX = 25,

    ReactionMY = 26,

    ReactionMZ = 27,

    ReactionFX = 28,

    ReactionFY = 29,

    ReactionFZ = 30,

    LineLoadX = 31,

    LineLoadY = 32,

    LineLoadZ = 33,
    
    PointLoadX = 34,
    
    PointLoadY = 35,
    
    PointLoadZ = 36,
    
    LineReactionX = 37,
    
    LineReactionY = 38,
    
    LineReactionZ = 39
  }

  /// <summary>
  /// Describes the creation mode of element
  /// </summary>
  enum CreationMode
  { 
    /// <summary>
    /// Default value not used
    /// </summary>
    modeUnknown,

    /// <summary>
    /// Create
    /// </summary>
    modeCreate,

    /// <summary>
    /// Update
    /// </summary>
    modeUpdate
  }

  enum CombinationTypeIndexType : int
  {
    CombinationTypeCombination = 0,
    /// <summary>
    /// Combination is 0 and Envelope is 1.
    /// </summary>
    CombinationTypeEnvelope = 1
  }
}
