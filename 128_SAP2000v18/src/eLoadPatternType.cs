namespace SAP2000v18
{
    /// <summary>
    /// The kind of a load pattern, used as a load case's design type; Dead is the default. Only the
    /// members that this part's interfaces name.
    /// </summary>
    public enum eLoadPatternType
    {
        Dead
    }
}
