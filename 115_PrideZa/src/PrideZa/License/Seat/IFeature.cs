namespace PrideZa.License.Seat
{
    /// <summary>
    ///  The result of license check api (strictly in particular order)
    /// [
    ///{"featureId":"PEn", "featureName":"PowerPad Engineering", "type":0},
    ///{"featureId":"AllModules", "featureName":"All modules", "type":2},
    ///{"featureId":"V20", "featureName":"Maximal IDEA version 20", "type":3},
    ///{"featureId":"Vse", "featureName":"All Regions", "type":4}
    ///]
    /// </summary>
    public interface IFeature 
    {
        /// <summary>
        /// Feature id <see cref="FeatureId"/>
        /// </summary>
        FeatureId Id { get; }

        /// <summary>
        /// Feature type
        /// </summary>
        FeatureType Type { get; }

        /// <summary>
        /// Name of feature, just for logging
        /// </summary>
        string FeatureName { get; }

        /// <summary>
        /// Module id (077 steel, 087 concrete, ...)
        /// </summary>
        int[] Modules { get; }

        /// <summary>
        /// Determines whether the feature may be reserved during authentication.
        /// </summary>
        bool CanBeReserved { get; }
    }
}
