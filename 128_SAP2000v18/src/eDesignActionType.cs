namespace SAP2000v18
{
    /// <summary>
    /// The design action of a load case; LongTermComposite is the default. Only the members that
    /// this part's interfaces name.
    /// </summary>
    public enum eDesignActionType
    {
        LongTermComposite
    }
}
