using System;
using System.Text.Json;
using PrideZa.Diagnostics.Internal;
using PrideZa.License.Tools;

namespace PrideZa.License.Auth
{
	public class AccessToken : JwtTokenBase
	{
		public AccessToken(string plainTextValue) : base(plainTextValue)
		{
		}

		/// <summary>
		/// When the token expires: its exp claim, as ValidTo reads it.
		/// </summary>
		public DateTime ExpirationTime => ValidTo;

		/// <summary>
		/// Gets anonymized values as a simple string
		/// </summary>
		/// <returns></returns>
		protected override string GetTokenAnonymizedValue()
		{
			// Shows only the claims and hash, never the plain token text, so the result can be
			// written to logs.
			return $"AccessToken: [{{ Seat: {Seat}, " +
				$"Audience/Features: {Audience}, " +
				$"Type: {Type}," +
				$"Hash: {Hash}]";
		}
	}
}
