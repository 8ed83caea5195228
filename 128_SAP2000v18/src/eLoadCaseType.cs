namespace SAP2000v18
{
    /// <summary>
    /// The kind of a load case; LinearStatic is the default of the case list calls. This part's
    /// interfaces name no member; these are the two its comments tell of.
    /// </summary>
    public enum eLoadCaseType
    {
        LinearStatic
    }
}
