namespace GALVENO.PresenterSetup.Presenter3D
{
    /// <summary>
    /// whole structure or selected structure only
    /// </summary>
    public enum VisibilityStructureEnum
    {
        /// <summary>
        /// WholeStructure is first, so it is the enum's default value.
        /// </summary>
        WholeStructure,
        SelectedStructure,
        // Values that 012's observers of another version name, after the enum's own.
        Transparent,
        DisplayHighlightedMember1D,

    }

}
