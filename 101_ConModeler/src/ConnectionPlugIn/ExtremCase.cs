namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// ForExtrem is 0, so an unset field of this type selects it.
    /// </summary>
    public enum ExtremCase
    {
        ForExtrem = 0,
        ForCurrent = 1,

        // The names that 101's check task gives these values (CheckSetupData.CurrentExtremCaseItemData).
        Extreme = ForExtrem,
        Current = ForCurrent,
    }
}
