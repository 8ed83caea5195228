namespace Licensing
{
	using System;
	using System.Collections.Generic;
	using PrideZa.License.Seat;

	/// <summary>
	/// Seat status read from a seat token
	/// </summary>
	internal class SeatStatus : ISeatStatus
	{
		private readonly List<IFeature> features;
		private readonly SeatToken token;

		/// <summary>
		/// Keeps a status from being made without a token.
		/// </summary>
		private SeatStatus()
		{
		}

		public SeatStatus(SeatToken token)
		{
			this.token = token;
			// Features are read once here and the same list is returned on every read, while
			// ValidFrom and ValidTo are read from the token on each access.
			features = FeatureListExtensions.ToFeatures(Holder017.Get(token));
		}

		/// <summary>
		/// List of reserved features
		/// </summary>
		public List<IFeature> ReservedFeatures
		{
			get
			{
				return features;
			}
		}

		/// <summary>
		/// The id of the seat token.
		/// </summary>
		public string SeatId
		{
			get
			{
				return token.Id;
			}
		}

		/// <summary>
		/// When the lock license becomes effective
		/// </summary>
		public DateTime ValidFrom
		{
			get
			{
				return Holder007.Get(token);
			}
		}

		/// <summary>
		/// When the lock license expires
		/// </summary>
		public DateTime ValidTo
		{
			get
			{
				return ValidToHolder.Get(token);
			}
		}
	}
}
