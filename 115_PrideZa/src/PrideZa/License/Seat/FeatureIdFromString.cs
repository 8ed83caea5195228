namespace PrideZa.License.Seat
{
    /// <summary>
    /// A feature id read from its stored text, as 115's licence configuration storage reads it.
    /// </summary>
    public static class FeatureIdFromString
    {
        /// <summary>
        /// The id the text names, or null where it names none (<see cref="Feature.TryParseFeatureIdFromString"/>).
        /// </summary>
        public static FeatureId? CreateFromString(string featureIdStr)
        {
            return Feature.TryParseFeatureIdFromString(featureIdStr);
        }
    }
}
