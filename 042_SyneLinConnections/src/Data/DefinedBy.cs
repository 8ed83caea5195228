namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Implicit numbering: Plate is 0 and the default, CoordSys is 1.
    /// </summary>
    public enum DefinedBy
    {
        Plate, CoordSys,

        // Values that files of another version name (LibCmdDefines): appended, so stored numbers keep theirs.
        FirstPlate = 2,
        Coordsystem = 3,

        // Values that files of another version name (ConnectorGridCmd): appended, so stored numbers keep theirs.
        ByConnectedMember = 4,
        ByCoordinates = 5
    }
}
