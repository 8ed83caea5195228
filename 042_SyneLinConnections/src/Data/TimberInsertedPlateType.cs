namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Values match TimberGussetPlateType one to one; Inserted is 0 and the default.
    /// </summary>
    public enum TimberInsertedPlateType
    {
        Inserted=0,
        Enclosed=1,

        // Values that files of another version name (TimberConnectingPlateLibCmd): appended, so stored numbers keep theirs.
        BoltedInsertedPlate = 2
    }
}
