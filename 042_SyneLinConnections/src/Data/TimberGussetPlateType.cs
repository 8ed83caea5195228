namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Numbered like TimberInsertedPlateType, but a separate enum; converting needs an explicit
    /// cast.
    /// </summary>
    public enum TimberGussetPlateType
    {
        Inserted = 0,
        Enclosed = 1
    }
}
