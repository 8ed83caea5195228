namespace SyneLin.DRDesign
{
    /// <summary>
    /// How an end of a stirrup of the DR 2D model is shaped or anchored: the anchorage kinds the
    /// analysis weighs and the closings and hooks of the EN and ACI codes. A new stirrup end has
    /// none.
    /// </summary>
    public enum StirrupEndType
    {
        NONE,
        Straight,
        StraightEndAnchored,
        Bend,
        BentStraight,
        BentNonStraight,
        Hook,
        Hook135,
        HookUnder135,
        LoopStraight,
        LoopCorner,
        LoopContinuous,
        Plate,
        WeldedBar,
        Coupler,
        Lap,
        LapSplice,
        OverlappingBends,
        Rings,
        CLOSED,
        CLOSED_OVERLAPPED,
        DIAGONAL,
        DIAGONAL_45,
        NOTCH_45,
        HOOK_90,
        HOOK_135,
        HOOK_180,
        SEISMIC_HOOK_90,
        SEISMIC_HOOK_135
    }
}
