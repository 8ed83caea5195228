namespace SAP2000v19
{
    /// <summary>
    /// The kind of a joint constraint; AnyType, the default of Count, counts every kind. Only the
    /// members that this part's interfaces name.
    /// </summary>
    public enum eConstraintType
    {
        AnyType
    }
}
