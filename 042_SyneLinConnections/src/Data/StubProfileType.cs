namespace SyneLin.Connections.Data
{
    public enum StubProfileType
    {
        /// <summary>
        /// Beam is 0, so an unset value selects Beam, not None.
        /// </summary>
        Beam = 0,
        Selected = 1,
        None = 2,
        ProfileFromBeam = Beam,
        SelectedProfile = Selected,
    }
}
