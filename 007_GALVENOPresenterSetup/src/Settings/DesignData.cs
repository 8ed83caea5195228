namespace GALVENO.PresenterSetup.Settings
{
    public enum DesignData
    {
        /// <summary>
        /// AllMembers is first, so it is the default; No shows none.
        /// </summary>
        AllMembers,
        CurrentMember,
        No,
    }
}
