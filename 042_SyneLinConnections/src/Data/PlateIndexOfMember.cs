namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A plate of a member: the member's operation id and the plate's index in the member.
  /// </summary>
  public class PlateIndexOfMember
  {
    public int MemberId { get; set; }

    public int PlateIndex { get; set; }
  }
}
