namespace GALVENO.PresenterSetup.Presenter3D
{
    /// <summary>
    /// Values are plain, not bit flags, so layers cannot be combined.
    /// </summary>
    public enum VisibleLayers
    {
        StructuralModel, AnalysisModel, ResultModel,
        // A value that 012's AnalysisPresenterObserver, of another version, names, after the enum's own.
        Analysis
    }
}
