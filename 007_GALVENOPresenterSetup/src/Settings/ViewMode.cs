namespace GALVENO.PresenterSetup.Settings
{
    /// <summary>
    /// ViewMode enum is rend mode enumuration
    /// </summary>
    public enum ViewMode
    {
        /// <summary>
        /// 3d view rend
        /// </summary>
        View3DMode,
        
        /// <summary>
        /// unwrapped view check
        /// </summary>
        ViewUncoiledMode,

        /// <summary>
        /// cross section cut
        /// </summary>
        ViewCssMode,

        /// <summary>
        /// Unknown flag
        /// </summary>
        Unknown,

        // Values that files of other versions of the view settings name (013's PresentationManager,
        // ServiceOneNodeOnLinePresenter and StationingController, 125's steel service view model and
        // StationingGenerator), after the enum's own.
        View3D,
        ViewUncoiled,
        StrongFacade,
        ThreeDimension,
        Workbench,
        None,
        NONE,
    }
}
