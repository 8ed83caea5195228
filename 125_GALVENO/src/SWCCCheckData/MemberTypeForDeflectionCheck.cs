namespace GALVENO.SWCCCheckData
{
    /// <summary>The member types that the steel setup's deflection check gives limits for.</summary>
    public enum MemberTypeForDeflectionCheck
    {
        Beam,
        Cantiliver,
        Column,
        Truss,
    }
}
