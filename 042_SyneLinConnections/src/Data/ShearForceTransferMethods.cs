namespace SyneLin.Connections.Data
{
  /// <summary>
  /// How the shear force of a base plate is taken to the foundation.
  /// </summary>
  public enum ShearForceTransferMethods
  {
    Friction,
    Anchors,
    ShearIron,
    ByFriction = Friction,
    ByAnchors = Anchors,
    AnchorBending = Anchors,
    ByShearLug = ShearIron,

    // Values that files of another version name (BasePlateLibCmd): appended, so stored numbers keep theirs.
    FrictionBetweenPlates = 3,
    ShearIronwork = 4,

    // Names that files of another version give these values (ConnEditorItem).
    ShearLug = ShearIron,
    // ConItemModel's name for an anchor grid's shear taken by its fasteners, the anchors.
    Fasteners = Anchors
  }
}
