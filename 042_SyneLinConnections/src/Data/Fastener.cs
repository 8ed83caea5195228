namespace SyneLin.Connections.Data
{
  /// <summary>
  /// Passed as the type argument to the grid-creating methods of IConnectionFactory.
  /// </summary>
  public enum Fastener { Bolt, Anchor, Contact, Bolts = Bolt, Anchors = Anchor };
}
