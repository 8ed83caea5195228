namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// Members follow declaration order as 0 to 7, so reordering changes any stored values.
    /// </summary>
    public enum DiagramPlaneType
    {
        NM,
        NMy,
        NMz,
        MyMz,
        EyEz,
        Export3D,
        MN_N,
        Precise
    }
}
