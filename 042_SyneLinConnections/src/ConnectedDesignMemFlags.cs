using System;

namespace SyneLin.Connections
{
  /// <summary>
  /// Flags of the connected design member
  /// </summary>
  [Flags]
  public enum ConnectedDesignMemFlags
  {
    /// <summary>
    /// The connection is continuous
    /// </summary>
    Continous = 0x00000001,
    /// <summary>
    /// The member is end of the <see cref="Continous"/>
    /// </summary>
    IsEnd = 0x00000002,
    /// <summary>
    /// Limits the position of the member along the <see cref="CentroidShiftPlane"/>
    /// </summary>
    IsGlobalPolarAngleLimit = 0x00000004,
    /// <summary>
    /// Limits the azimuth angle of the member on the <see cref="CentroidShiftPlane"/>
    /// </summary>
    IsLocalAzimuthAngleLimit = 0x00000008,
    /// <summary>
    /// Limits the position of the member along the <see cref="CentroidShiftPlane"/>
    /// </summary>
    IsLocalPolarAngleLimit = 0x00000010,
    /// <summary>
    /// Represents all types of the conneted design member
    /// </summary>
    AllTypes = ~0
  }
}
