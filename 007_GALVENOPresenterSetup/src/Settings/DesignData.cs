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
        // Values that files of another version name (003's Member1DPresenter, 125's steel service
        // view model), after the enum's own.
        None,
        Design,
    }
}
