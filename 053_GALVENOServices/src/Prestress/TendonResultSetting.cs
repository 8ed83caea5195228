namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The tendon designer's setting of how tendon losses are presented; a copy can be changed
	/// for one presentation without changing the designer's own setting.
	/// </summary>
	public class TendonResultSetting : ITendonResultSetting
	{
		public TendonResultSetting()
		{
			this.LossesDisplayDistance = 1.0;
			this.LossesDisplayDistanceOnly = true;
			this.DisplayLTL = true;
			this.ZeroLevel = GraphZeroLevel.Absolute;
		}

		/// <summary>A copy of the given setting; the defaults where it is null.</summary>
		public TendonResultSetting(TendonResultSetting source)
			: this()
		{
			if (source != null)
			{
				this.LossesDisplayDistance = source.LossesDisplayDistance;
				this.LossesDisplayDistanceOnly = source.LossesDisplayDistanceOnly;
				this.DisplayLTL = source.DisplayLTL;
				this.ZeroLevel = source.ZeroLevel;
			}
		}

		public double LossesDisplayDistance { get; set; }

		public bool LossesDisplayDistanceOnly { get; set; }

		public bool DisplayLTL { get; set; }

		public GraphZeroLevel ZeroLevel { get; set; }
	}
}
