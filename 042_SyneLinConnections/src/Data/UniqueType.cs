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
        CleatOrdinary
    }
}
