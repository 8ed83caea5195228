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

        // Values that files of another version name (LibCmdDefines, StubLibCmd): appended, so stored numbers keep theirs.
        ProfileFromBeam = 3,
        SelectedProfile = 4,
        Plate = 5,
        PlateCSS = 6,
        CSS = 7
    }
}
