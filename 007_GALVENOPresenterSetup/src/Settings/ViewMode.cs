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
        Unknown
    }
}
