using System;
using GALVENO;
using SyneLin.WsLibCssService;

namespace CI.Common
{
	/// <summary>
	/// The design code (library code type) that a project's country code stands for.
	/// </summary>
	public static class CountryCodeExtensions
	{
		/// <summary>
		/// A country code that names a code type is that type; the American, Canadian, Australian,
		/// Russian, Indian and Chinese codes go to their families; the rest (Eurocode and its
		/// national annexes) to ECEN.
		/// </summary>
		public static CodeType GetCodeType(this CountryCode countryCode)
		{
			if (Enum.TryParse(countryCode.ToString(), out CodeType codeType))
			{
				return codeType;
			}

			string name = countryCode.ToString().ToUpperInvariant();
			if (name.Contains("AISC") || name.StartsWith("US") || name.StartsWith("AMERICA"))
			{
				return CodeType.AISC;
			}

			if (name.Contains("CSA") || name.StartsWith("CAN") || name.Contains("CISC"))
			{
				return CodeType.CISC;
			}

			if (name.StartsWith("AUS") || name.StartsWith("AS4100"))
			{
				return CodeType.AUS;
			}

			if (name.StartsWith("RUS"))
			{
				return CodeType.RUS;
			}

			if (name.StartsWith("INDIA"))
			{
				return CodeType.IND;
			}

			if (name.StartsWith("CN_") || name.StartsWith("GB"))
			{
				return CodeType.CHN;
			}

			return CodeType.ECEN;
		}

		/// <summary>
		/// The design code's short name as the connection project shows it: CSA for the Canadian
		/// code (its callers add the standard), AISC with LRFD or ASD after its subcode (empty for
		/// another subcode), AS - 4100, SP16, CHN; any other code is EN.
		/// </summary>
		public static string GetCodeName(CodeType designCode, AmericanSubcode designSubcode = default)
		{
			switch (designCode)
			{
				case CodeType.CAN:
					return "CSA";
				case CodeType.AISC:
					string subcode = designSubcode.ToString().ToUpperInvariant();
					if (subcode.Contains("LRFD") || subcode.Contains("LFRD"))
					{
						return "AISC - LRFD";
					}

					return subcode.Contains("ASD") ? "AISC - ASD" : string.Empty;
				case CodeType.AUS:
					return "AS - 4100";
				case CodeType.RUS:
					return "SP16";
				case CodeType.CHN:
					return "CHN";
				default:
					return "EN";
			}
		}

		/// <summary>
		/// The short name of a project's design code: the name of the code family its country code
		/// belongs to (<see cref="GetCodeType(CountryCode)"/>), as <see cref="GetCodeName(CodeType, AmericanSubcode)"/> gives it.
		/// </summary>
		public static string GetCodeName(this CountryCode countryCode)
		{
			return GetCodeName(countryCode.GetCodeType(), default(AmericanSubcode));
		}

		/// <summary>The open model's country codes stand in the same order as GALVENO's.</summary>
		public static CodeType GetCodeType(this SyneLin.OpenModel.CountryCode countryCode)
		{
			return ((CountryCode)(int)countryCode).GetCodeType();
		}
	}
}
