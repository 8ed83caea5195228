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
        Lid2x=4
    }
}
