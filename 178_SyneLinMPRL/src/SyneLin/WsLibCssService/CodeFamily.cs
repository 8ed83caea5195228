namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// The family of design codes that a <see cref="CodeType"/> belongs to, under whichever of its
	/// names it is given; every code outside these families follows the Eurocode.
	/// </summary>
	public enum CodeFamily
	{
		EN,
		AISC,
		CAN,
		AUS,
		CHN,
		HK,
		IND,
		SNIP,
	}

	/// <summary>
	/// Sorts the design codes into their families, for the factories that hand out a code's own
	/// objects (the connection checks' code-specific calculations, the check reports' formulas).
	/// </summary>
	public static class CodeFamilyExtensions
	{
		public static CodeFamily GetFamily(this CodeType codeType)
		{
			switch (codeType)
			{
				case CodeType.AISC:
				case CodeType.American:
				case CodeType.AmericanAisc:
				case CodeType.ANSIAISC360_16:
				case CodeType.eAmerican:
				case CodeType.cadAISC_2010_US:
				case CodeType.AISC360:
				case CodeType.AISC_360_10:
				case CodeType.AISC360_2010:
				case CodeType.AISC360_05:
				case CodeType.AISC360_16:
				case CodeType.USA:
				case CodeType.America:
				case CodeType.ACI:
				case CodeType.ACI318:
				case CodeType.ACI318_05:
				case CodeType.ACI_318:
				case CodeType.ACI3182014:
				case CodeType.aisc:
				case CodeType.US:
					return CodeFamily.AISC;
				case CodeType.CAN:
				case CodeType.CISC:
				case CodeType.CSA_CAN:
				case CodeType.CSA:
				case CodeType.eCanadian:
				case CodeType.CANADA:
				case CodeType.NBCanada:
					return CodeFamily.CAN;
				case CodeType.AUS:
				case CodeType.AS:
				case CodeType.AS4100:
				case CodeType.eAustralian:
					return CodeFamily.AUS;
				case CodeType.CHN:
				case CodeType.GB_ChiNA:
				case CodeType.GB:
				case CodeType.CN:
				case CodeType.GB50017_2003:
				case CodeType.China:
				case CodeType.eChinese:
					return CodeFamily.CHN;
				case CodeType.HKG:
				case CodeType.HongKong:
				case CodeType.HK:
				case CodeType.eHongKong:
					return CodeFamily.HK;
				case CodeType.IND:
				case CodeType.IS:
				case CodeType.INDIA:
				case CodeType.INS3451_2018:
				case CodeType.IS800:
				case CodeType.eIndian:
					return CodeFamily.IND;
				case CodeType.SNIP:
				case CodeType.RUS:
				case CodeType.RU_SNIP:
				case CodeType.eSnip:
				case CodeType.SNiPCode:
				case CodeType.RUSSIA:
				case CodeType.SP:
					return CodeFamily.SNIP;
				default:
					return CodeFamily.EN;
			}
		}
	}
}
