using System;

namespace SyneLin.Connections
{
  /// <summary>
  /// Type of the member to be designed
  /// </summary>
  [Flags]
  public enum ConnectedDesignMemType
  {
    /// <summary>
    /// A horizontal member
    /// </summary>
    Beam = 0x00000001,
    /// <summary>
    /// A vertical member
    /// </summary>
    Column = 0x00000002,
    /// <summary>
    /// Represents all types of the conneted design member
    /// </summary>
    AllTypes = ~0
  }
}
