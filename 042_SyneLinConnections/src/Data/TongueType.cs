namespace SyneLin.Connections.Data
{
    public enum TongueType
    {
        /// <summary>
        /// Explicit numbers keep stored values fixed if members are reordered.
        /// </summary>
        Lid=0,
        NotchedPlate=1,
        NotchedMember=2,
        NotchedPlateFull=3,
        Lid2x=4,

        // Values that files of another version name (TonguePlateLibCmd2): appended, so stored numbers keep theirs.
        Standard = 5,
        BeamSupported = 6,
        OverHang = 7
    }
}
