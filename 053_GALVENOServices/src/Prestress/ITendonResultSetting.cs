namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// How a tendon's losses are presented: at which distance along the tendon, whether only at
	/// that distance, with or without the long-term losses, and the graph's zero level.
	/// </summary>
	public interface ITendonResultSetting
	{
		/// <summary>Gets or sets the distance along the tendon at which the losses are listed.</summary>
		double LossesDisplayDistance { get; set; }

		/// <summary>Gets or sets a value indicating whether the losses are listed only at that distance.</summary>
		bool LossesDisplayDistanceOnly { get; set; }

		/// <summary>Gets or sets a value indicating whether the long-term losses are drawn.</summary>
		bool DisplayLTL { get; set; }

		/// <summary>Gets or sets the zero level of the losses graph.</summary>
		GraphZeroLevel ZeroLevel { get; set; }
	}
}
