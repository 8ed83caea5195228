namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// How result values are mapped to colours: one range for the whole model, one for the current
    /// case, one per part, or the fixed palettes of the checks; or no colours at all.
    /// </summary>
    public enum PaletteType
    {
        Global,
        CaseGlobal,
        Localized,
        Check,
        CrackWidth,
        RealDesign,
        StressLimitation,
        Uncolored,
    }
}
