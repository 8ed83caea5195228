namespace SyneLin.Connections.Data
{
    public enum PlateAdjustmentType
    {
        /// <summary>
        /// Cut is 0 and the default; values follow the declaration order.
        /// </summary>
        Cut, Notch, OnlyWeld,

        // Values that files of another version name (CutPlateCmd, LibCmdDefines): appended, so stored numbers keep theirs.
        Weld = 3,
        None = 4,
        ShortenCut = 5,
        All = 6
    }
}
