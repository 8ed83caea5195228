namespace PrideZa.License.Seat
{
    /// <summary>
    /// Type of <see cref="IFeature"/>
    /// </summary>
    public enum FeatureType
    {
        /// <summary>
        /// License role e.g. admin, user, ...
        /// </summary>
        LicenseProduct = 0,   

        /// <summary>
        /// The seat's name of <see cref="LicenseProduct"/>: the application the licence is for
        /// </summary>
        Application = LicenseProduct,

        /// <summary>
        /// License edition, e.g. premium
        /// </summary>
        LicenseEdition = 1,

        /// <summary>
        /// User itself can limit the region e.g. limit to USA
        /// </summary>
        RegionLimitation = 2,   

        /// <summary>
        /// User itself can limit the usage for version, e.g limit to 20
        /// </summary>
        ProductVersion = 3      
    }
}
