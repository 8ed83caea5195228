namespace ETABSv17
{
    /// <summary>
    /// The axis a constraint acts about; AutoAxis, the default, lets the host choose it. Only the
    /// members that this part's interfaces name.
    /// </summary>
    public enum eConstraintAxis
    {
        AutoAxis
    }
}
