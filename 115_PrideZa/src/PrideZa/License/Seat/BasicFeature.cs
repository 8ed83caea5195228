namespace PrideZa.License.Seat
{
    /// <summary>
    /// A feature read from the text the account API sends, as 115's seat API client reads it.
    /// </summary>
    public static class BasicFeature
    {
        /// <summary>
        /// The feature the text names, or null where it names none (<see cref="Feature.TryCreateFromFeatureIdString"/>).
        /// </summary>
        public static IFeature FromString(string featureIdStr)
        {
            return Feature.TryCreateFromFeatureIdString(featureIdStr);
        }
    }
}
