using System.Runtime.Serialization;

namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// Serialised by member name through EnumMember, so renaming a member breaks stored data.
  /// </summary>
  [DataContract]
  public enum Category
  {
    /// <summary>
    /// End plate connection with pins
    /// </summary>
    [EnumMember]
    EndPlatePin,

    /// <summary>
    /// End plate connection with semi-rigid connection, i.e. M24x4
    /// </summary>
    [EnumMember]
    EndPlateSemigrid,

    /// <summary>
    /// Full end plate according to EN standards, i.e. M27x8
    /// </summary>
    [EnumMember]
    EndPlateRigid,

    /// <summary>
    /// Gusset plate connection
    /// </summary>
    [EnumMember]
    GussetPlate,

    /// <summary>
    /// Splice connection with pins
    /// </summary>
    [EnumMember]
    SplicePin,

    /// <summary>
    /// Splice connection with rigid connection
    /// </summary>
    [EnumMember]
    SpliceRigid,

    /// <summary>
    /// Fin plate with pins
    /// </summary>
    [EnumMember]
    FinPlatePin,

    /// <summary>
    /// Fin plate with M20
    /// </summary>
    [EnumMember]
    FinPlateRigid,

    /// <summary>
    /// Cleat connection with pin
    /// </summary>
    [EnumMember]
    CleatPin,

    /// <summary>
    /// Cleat with M16x2
    /// </summary>
    [EnumMember]
    CleatRigid,

    /// <summary>
    /// Weld connection due to Eccentricity
    /// </summary>
    [EnumMember]
    Weld,

    /// <summary>
    /// two plates with overlap is used for connection of two intosect columns
    /// </summary>
    [EnumMember]
    ConnectingPlate,

    /// <summary>
    /// T-shape plate connection
    /// </summary>
    [EnumMember]
    PlateToPlate,

    /// <summary>
    /// Base plate connection with pins
    /// </summary>
    [EnumMember]
    BasePlatePin,

    /// <summary>
    /// Base plate connection with M24
    /// </summary>
    [EnumMember]
    BasePlateRigid,
    /// <summary>
    /// Being the last member, its numeric value changes if categories are added above it.
    /// </summary>
    [EnumMember]
    MockUp,

    /// <summary>
    /// No category of its own: the operation is designed as it stands
    /// </summary>
    [EnumMember]
    Indeterminate,

    /// <summary>
    /// End plate carrying shear only
    /// </summary>
    [EnumMember]
    Shear,

    /// <summary>
    /// End plate flush with the beam's flanges
    /// </summary>
    [EnumMember]
    Flush,

    /// <summary>
    /// End plate extended past the beam's flanges
    /// </summary>
    [EnumMember]
    Extended,

    /// <summary>
    /// The category the pre-design chooses itself
    /// </summary>
    [EnumMember]
    Default
  }
}
