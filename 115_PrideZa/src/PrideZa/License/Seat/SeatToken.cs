using PrideZa.License.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.License.Seat
{
	public class SeatToken : JwtTokenBase
	{
		public SeatToken(string plainTextValue) : base(plainTextValue)
		{
		}

		/// <summary>
		/// The token that the server sent, or null where it sent none or no readable token.
		/// </summary>
		public static SeatToken TryParse(string plainTextValue)
		{
			try
			{
				return string.IsNullOrEmpty(plainTextValue) ? null : new SeatToken(plainTextValue);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The subject of the token: the user account it was reserved for (<see cref="JwtTokenBase.UserAccountId"/>).
		/// </summary>
		public string Subject => UserAccountId;

		/// <summary>
		/// The hash of the hardware the seat was reserved on (<see cref="HardwareId"/>).
		/// </summary>
		public string HardwareFingerprint => HardwareId;

		/// <summary>
		/// When the seat token expires (<see cref="JwtTokenBase.ValidTo"/>).
		/// </summary>
		public DateTime SeatTokenValidTo => ValidTo;

		/// <summary>
		/// When the seat token was issued (<see cref="JwtTokenBase.IssuedAt"/>).
		/// </summary>
		public DateTime GetTokenIssuedAt() => IssuedAt;

		/// <summary>
		/// The features the seat reserves (<see cref="ReservedFeatures"/>).
		/// </summary>
		public List<FeatureId> Features => ReservedFeatures;

		/// <summary>
		/// The features the seat reserves (<see cref="ReservedFeatures"/>).
		/// </summary>
		public List<FeatureId> FeatureIds => ReservedFeatures;

		/// <summary>
		/// The value of a claim of the token's payload (<see cref="JwtTokenBase.GetRequestedJwtPayloadValue"/>).
		/// </summary>
		protected string GetFieldStringValue(string valueId) => GetRequestedJwtPayloadValue(valueId);

		public string Nonce => GetFieldStringValue("nonce");

		public string HardwareId => GetFieldStringValue("hardwareId");

		public List<FeatureId> ReservedFeatures
		{
			get
			{
				// The "res" claim holds comma-separated feature names; an entry that does not
				// parse as a FeatureId is dropped instead of failing the whole list.
				var featureIdStrings = GetFieldStringValue("res")
					.Split(new[] { ',' })
					.Select(cbVal => {

						try
						{
							return Enum.Parse(typeof(FeatureId), cbVal);
						}
						catch (Exception)
						{
							return null;
						}

					})
					.Where(x => x != null)
					.Select(x => (FeatureId)x)
					;

				// Sorted by enum value so the same reservation always yields the same order.
				return featureIdStrings.OrderBy(x => x).ToList();
			}
		}

		
		protected override string GetTokenAnonymizedValue()
		{
			string nonceStr = Nonce;
			return $"SeatToken Nonce={nonceStr}, HardwareId={HardwareId}, for licence [{ReservedFeatures}]";
		}
	}
}
