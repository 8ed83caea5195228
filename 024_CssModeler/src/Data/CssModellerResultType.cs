namespace CssModeler.Data
{
    /// <summary>
    /// The stress results of a cross-section. The stresses from single internal forces run from
    /// Sigx_N to Sigmaxz and the combined (von Mises) stresses from VonMises to VonMisesPlastic;
    /// each group's values are contiguous, since the envelope walks them by number.
    /// </summary>
    public enum CssModellerResultType
    {
        Sigx_N,
        Sigx_My,
        Sigx_Mz,
        Sigx_B,
        Tau_Fy,
        Tau_Fz,
        Tau_t,
        Tau_ts,
        Sigmaxz,
        VonMises,
        Sig1,
        SigmaTotal,
        TauTotal,
        VonMisesPlastic
    }
}
