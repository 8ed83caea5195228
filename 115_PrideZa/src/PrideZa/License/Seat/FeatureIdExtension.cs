namespace PrideZa.License.Seat
{
	/// <summary>
	/// The definition of a feature id (its type and the modules it licenses), as 115's seat
	/// licence client reads it.
	/// </summary>
	public static class FeatureIdExtension
	{
		/// <summary>
		/// The feature of the id from the table of all features; throws for an id that has no entry.
		/// </summary>
		public static Feature GetFeatureDefinition(this FeatureId featureId)
		{
			return new Feature(featureId);
		}
	}
}
