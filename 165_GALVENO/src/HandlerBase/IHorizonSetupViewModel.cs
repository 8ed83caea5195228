namespace GALVENO.HandlerBase
{
    /// <summary>
    /// View-model side of the horizon grid settings, mirroring IHorizonSettings.
    /// </summary>
    public interface IHorizonSetupViewModel
    {
        double Spacing { get; set; }

        double AngularSpacing { get; set; }

        double FineGrid { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [show fine grid].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show fine grid]; otherwise, <c>false</c>.
        /// </value>
        bool ShowFineGrid { get; set; }

        /// <summary>
        /// Gets or sets the false if angle has spacing of 360
        /// </summary>
        /// <value>
        /// <c>true</c> if [can show angular spacing]; otherwise, <c>false</c>.
        /// </value>
        bool CanShowAngularSpacing { get; set; }
    }
}
