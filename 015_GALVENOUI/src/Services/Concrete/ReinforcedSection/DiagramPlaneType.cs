namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// Members follow declaration order as 0 to 6, so reordering changes any stored values.
    /// </summary>
    public enum DiagramPlaneType
    {
        NM,
        NMy,
        NMz,
        MyMz,
        EyEz,
        MN_N,
        Precise
    }
}
