namespace GALVENO.UI.Common
{
    /// <summary>
    /// How much a report says: brief, standard or detailed, or the report of one design member's
    /// section checks.
    /// </summary>
    public enum ProtocolType
    {
        Brief,
        Standard,
        Detailed,
        RcsDesignMember,
    }
}
