namespace SAP2000v18
{
    /// <summary>
    /// One of the host's objects that this part hands out as a property; no part calls a member of it.
    /// </summary>
    public interface cReleaseFrame
    {
    }
}
