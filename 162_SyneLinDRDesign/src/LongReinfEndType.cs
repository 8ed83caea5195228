namespace SyneLin.DRDesign
{
    /// <summary>
    /// How an end of a longitudinal bar or tendon of the DR 2D model is shaped or anchored: the
    /// anchorage kinds the analysis weighs, the hooks and bends of the EN and ACI codes, and the
    /// bond of a tendon. A new bar end has none.
    /// </summary>
    public enum LongReinfEndType
    {
        None,
        Straight,
        StraightEndAnchored,
        Bend,
        BentStraight,
        BentNonStraight,
        Hook,
        Loop,
        LoopCorner,
        LoopContinuous,
        Plate,
        WallFace,
        InEnd,
        Welded,
        WeldedBar,
        Coupler,
        Anchors_Base_plate,
        DiagonalRightToLeft,
        PerfectBond,
        EN_HOOK_90,
        EN_HOOK_135,
        EN_HOOK_180,
        EN_DIAGONAL_45,
        EN_NOTCH_45,
        EN_U_BAR,
        EN_CORNER_BAR,
        ACI_HOOK_90,
        ACI_HOOK_180,
    }
}
