namespace GALVENO.PresenterSetup.Settings
{
    /// <summary>
    /// ViewMember1D enum is member view mode of 1-D member
    /// </summary>
    public enum ViewMember1D
    {
        /// <summary>
        /// AllSolid is first, so it is the default value.
        /// </summary>
        AllSolid,

        Allline,

        CurrentSolid
    }
}
