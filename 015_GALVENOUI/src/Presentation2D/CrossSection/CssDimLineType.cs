namespace GALVENO.UI.Presentation2D.CrossSection
{
    /// <summary>
    /// Order matters if values are persisted or bound by index; append new members at the end.
    /// </summary>
    public enum CssDimLineType
    {
        Standard,
        BoundDimLinesInclLeftBottomCentreOfGravity,
        OnlyBoundDimLines,
        // A value that 163's DimensionPresenter.BeamShapes, of another version, names, after the enum's own.
        Default,
    }
}
