namespace GALVENO.SWCCCheckData
{
    /// <summary>The member types that the steel setup's deflection check gives limits for.</summary>
    public enum MemberTypeForDeflectionCheck
    {
        Beam,
        Cantiliver,
        Column,
        Truss,
        // The design groups' member kinds that 142's MemberTypeDGConverter shows.
        Values,
        Columns,
        PurlinBeams,
        CrosswallPurlinBeams,
        SidewallPurlinBeams,
        GableColumns,
        GableColumnsMTBeams,
        HelpForGableColumns,
        CraneBeams,
        FlangeBracings,
        EavesBeams,
        GirtBeams,
        PurlinBeamsCEEC,
    }
}
