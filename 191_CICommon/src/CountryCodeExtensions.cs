using System;
using System.Linq;
using System.Reflection;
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
		/// The American, Canadian, Australian, Russian, Indian, Chinese and Hong Kong codes go to
		/// their families; another country code that names a code type is that type; the rest
		/// (Eurocode and its national annexes) to ECEN. The codes are told by their values, as a
		/// code with other names may be written under any of them.
		/// </summary>
		public static CodeType GetCodeType(this CountryCode countryCode)
		{
			switch (countryCode)
			{
				case CountryCode.American:
				case CountryCode.AISC:
				case CountryCode.AISC360_10_LRFD:
				case CountryCode.AISC_LRFDStandard:
				case CountryCode.US:
				case CountryCode.USA:
				case CountryCode.AMERICA:
					return CodeType.AISC;
				case CountryCode.Canada:
				case CountryCode.CISC:
				case CountryCode.CSA_CAN:
				case CountryCode.CSA_USA:
				case CountryCode.CSA_S16_01:
				case CountryCode.CSA_S16_09:
				case CountryCode.CSA_S16_14:
				case CountryCode.CSA_S16_19:
				case CountryCode.CAN:
				case CountryCode.DesignCodeCanadaCSA78:
					return CodeType.CISC;
				case CountryCode.Australia:
				case CountryCode.AUS:
				case CountryCode.AS4100_1998:
				case CountryCode.AUSTRALIA:
					return CodeType.AUS;
				case CountryCode.RUS:
				case CountryCode.RUSNIP:
				case CountryCode.RUSSIA:
					return CodeType.RUS;
				case CountryCode.India:
				case CountryCode.IND:
					return CodeType.IND;
				case CountryCode.CHN:
				case CountryCode.CN_GB50017_2003:
				case CountryCode.GB50300_13_S:
					return CodeType.CHN;
				case CountryCode.HKG:
					return CodeType.HKG;
			}

			// By the name the code is declared under: ToString gives any of a code's names, as the runtime picks it.
			string name = typeof(CountryCode).GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => (CountryCode)f.GetValue(null) == countryCode)?.Name ?? countryCode.ToString();
			return Enum.TryParse(name, out CodeType codeType) ? codeType : CodeType.ECEN;
		}

		/// <summary>
		/// The design code's short name as the connection project shows it, by the code's family
		/// (<see cref="CodeFamilyExtensions.GetFamily"/>, so any of a code's names gives it): CSA for
		/// the Canadian codes (its callers add the standard), AISC with LRFD or ASD after its subcode
		/// (empty for another subcode), AS - 4100, SP16 for the Russian, CHN; any other code is EN.
		/// </summary>
		public static string GetCodeName(CodeType designCode, AmericanSubcode designSubcode = default)
		{
			switch (designCode.GetFamily())
			{
				case CodeFamily.CAN:
					return "CSA";
				case CodeFamily.AISC:
					string subcode = designSubcode.ToString().ToUpperInvariant();
					if (subcode.Contains("LRFD") || subcode.Contains("LFRD"))
					{
						return "AISC - LRFD";
					}

					return subcode.Contains("ASD") ? "AISC - ASD" : string.Empty;
				case CodeFamily.AUS:
					return "AS - 4100";
				case CodeFamily.SNIP:
					return "SP16";
				case CodeFamily.CHN:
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

		/// <summary>The country code of a design code's family (the inverse of <see cref="GetCodeType(SyneLin.OpenModel.CountryCode)"/>).</summary>
		public static SyneLin.OpenModel.CountryCode GetCountryCode(this CodeType codeType)
		{
			switch (codeType.GetFamily())
			{
				case CodeFamily.AISC:
					return SyneLin.OpenModel.CountryCode.American;
				case CodeFamily.CAN:
					return SyneLin.OpenModel.CountryCode.Canada;
				case CodeFamily.AUS:
					return SyneLin.OpenModel.CountryCode.Australia;
				case CodeFamily.CHN:
					return SyneLin.OpenModel.CountryCode.CHN;
				case CodeFamily.HK:
					return SyneLin.OpenModel.CountryCode.HKG;
				case CodeFamily.IND:
					return SyneLin.OpenModel.CountryCode.India;
				case CodeFamily.SNIP:
					return SyneLin.OpenModel.CountryCode.RUS;
				default:
					return SyneLin.OpenModel.CountryCode.ECEN;
			}
		}
	}
}
