namespace SAP2000v18
{
    /// <summary>
    /// Which analysis elements a call reads; Element, the default, means the element that is named.
    /// Only the members that this part's interfaces name.
    /// </summary>
    public enum eItemTypeElm
    {
        Element
    }
}
