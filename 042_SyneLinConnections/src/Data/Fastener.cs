namespace SyneLin.Connections.Data
{
  /// <summary>
  /// Passed as the type argument to the grid-creating methods of IConnectionFactory.
  /// </summary>
  public enum Fastener { Bolt, Anchor, Contact,

    // Values that files of another version name (BasePlateLibCmd, LibCmdDefines, Plate2PlateLibCmd, SpliceLibCmd, TimberGussetPlateLibCmd): appended, so stored numbers keep theirs.
    Bolts = 3,
    Anchors = 4,
    SinglePlate = 5,
    NotSpecified = 6,
    SimpleBolt = 7,

    // Values that files of another version name (ConnectorGridCmd): appended, so stored numbers keep theirs.
    Anchoring = 8,
    Welding = 9,

    // Values that files of another version name (CreateConnectionModelCommand, LoadEffectDataVM): appended, so stored numbers keep theirs.
    Connected = 10,
    Hidden = 11 };
}
