using System.Runtime.Serialization;

namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// Serialised by member name through EnumMember, so renaming a member breaks stored values.
  /// </summary>
  [DataContract]
  public enum PreDesignType
  {
    [EnumMember]
    Initdesign,
    [EnumMember]
    Predesign,

    // Values that 101's first-commit design task names (the pre-design of an operation): appended.
    [EnumMember]
    OneWithHighestPriority,
    [EnumMember]
    ValidValues
  }
}
