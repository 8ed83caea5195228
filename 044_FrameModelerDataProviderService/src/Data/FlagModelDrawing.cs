using System;
using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// What the model picture draws, one bit a kind; beams and columns always show their supports.
  /// </summary>
  [DataContract]
  [Flags]
  public enum FlagModelDrawing {
    [EnumMember]
    None = 0,
    [EnumMember]
    NodesOff = 1,
    [EnumMember]
    Supports = 2,
  }
}
