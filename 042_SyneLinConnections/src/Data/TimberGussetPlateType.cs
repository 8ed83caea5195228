namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Numbered like TimberInsertedPlateType, but a separate enum; converting needs an explicit
    /// cast.
    /// </summary>
    public enum TimberGussetPlateType
    {
        Inserted = 0,
        Enclosed = 1,

        // Values that files of another version name (TimberGussetPlateLibCmd): appended, so stored numbers keep theirs.
        SinglePlate = 2
    }
}
