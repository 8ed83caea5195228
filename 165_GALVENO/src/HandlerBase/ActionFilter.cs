namespace GALVENO.HandlerBase
{
    /// <summary>
    /// The values are 0 and single bits, so flags can be combined. FN is the empty set.
    /// </summary>
    public enum ActionFilter
    {
        FN = 0,
        FA = 1,
        FB = 2,
        FC = 4,
        FD = 8,
        // Named by 125's RestraintsHandlerPoint (another version of the handlers).
        StructureGeometry = 16
    }
}
