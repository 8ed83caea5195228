namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// ForExtrem is 0, so an unset field of this type selects it.
    /// </summary>
    public enum ExtremCase
    {
        ForExtrem = 0,
        ForCurrent = 1,
    }
}
