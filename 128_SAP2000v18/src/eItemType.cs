namespace SAP2000v18
{
    /// <summary>
    /// Which items a call acts on; Objects, the default of every call here, means the object that
    /// is named. Only the members that this part's interfaces name.
    /// </summary>
    public enum eItemType
    {
        Objects
    }
}
