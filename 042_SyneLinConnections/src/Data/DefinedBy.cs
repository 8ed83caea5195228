namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Implicit numbering: Plate is 0 and the default, CoordSys is 1.
    /// </summary>
    public enum DefinedBy
    {
        Plate, CoordSys,
        Coordsystem = CoordSys,
        FirstPlate = Plate,
    }
}
