namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Implicitly numbered from 0; inserting a member shifts every later value.
    /// </summary>
    public enum UniqueType
    {
        Ordinary,
        TimberGussetPlate,
        TimberConnectingPlate,
        TopOfSteel,
        TopOfSteelCleat,
        CleatOrdinary,

        // Values that files of another version name (ConDataExtend, ConnectorsSubLibCmd3, EndPlateDataSubLib, EndPlateLibCmd, EndPlateOnFlangesLibCmd, FinPlateLibCmd2, Plate2PlateLibCmd, SpliceLibCmd, TimberGussetPlateLibCmd, TonguePlateLibCmd2): appended, so stored numbers keep theirs.
        Nonunique = 6,
        Row = 7,
        RowCol = 8,
        Transverse = 9,
        LongitudinalTransverse = 10,
        Longitudinal = 11,
        None = 12,
        Girt = 13,
        Unique = 14,
        Plate2Plate = 15,
        XY = 16,
        X = 17,
        EndPlate = 18,
        NotUnique = 19,
        TransverseLongitudinal = 20,
        Anchors = 21,

        // Values that files of another version name (CleatLibCmd, which joins them as flags): appended, so stored numbers keep theirs.
        Size = 32,
        ToDistances = 64
    }
}
