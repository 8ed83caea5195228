using System;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.AISC;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.AUS;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.CAN;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.CHN;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.HK;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.IS;
using PrideZa.ConnectionCheck.UnityChecks.ConeBreakout;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
	/// <summary>
	/// Gives a design code's own part of a check: its detailing limits, its bolt bearing distances
	/// and its concrete breakout areas. Codes are taken by family: the American, Canadian,
	/// Australian, Chinese, Hong Kong and Indian codes have their own limits; every other code
	/// follows the Eurocode. The Eurocode (EN 1992-4) works out the same breakout areas as the
	/// Australian code, blow-out included; the American and Canadian codes leave blow-out out.
	/// </summary>
	public static class CodeSpecificFactory
	{
		private enum Family
		{
			EN,
			AISC,
			CAN,
			AUS,
			CHN,
			HK,
			IND,
		}

		public static T CreateCodeSpecificObject<T>(CodeType codeType)
		{
			Family family = GetFamily(codeType);
			object result = null;
			if (typeof(T) == typeof(IDetailingConstraints))
			{
				switch (family)
				{
					case Family.AISC: result = new DetailingConstraintsAISC(); break;
					case Family.CAN: result = new DetailingConstraintsCISC(); break;
					case Family.AUS: result = new DetailingConstraintsAUS(); break;
					case Family.CHN: result = new DetailingConstraintsCHN(); break;
					case Family.HK: result = new DetailingConstraintsHK(); break;
					case Family.IND: result = new DetailingConstraintsIS(); break;
					default: result = new DetailingConstraintsEN(); break;
				}
			}
			else if (typeof(T) == typeof(IBoltBearingDistancesCalculator))
			{
				if (family == Family.AISC || family == Family.CAN)
				{
					result = new BoltBearingCalculatorAISC();
				}
				else if (family == Family.AUS)
				{
					result = new BoltBearingCalculatorAUS();
				}
			}
			else if (typeof(T) == typeof(IConeBreakoutSpecificCheck))
			{
				result = family == Family.AISC || family == Family.CAN ? (object)new ConeBreakoutChecksAISC() : new ConeBreakoutChecksAUS();
			}

			if (result == null)
			{
				throw new NotSupportedException($"{typeof(T).Name} has no calculation for the code {codeType}.");
			}

			return (T)result;
		}

		private static Family GetFamily(CodeType codeType)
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
				case CodeType.USA:
				case CodeType.ACI:
				case CodeType.ACI318:
				case CodeType.ACI318_05:
					return Family.AISC;
				case CodeType.CAN:
				case CodeType.CISC:
				case CodeType.CSA_CAN:
				case CodeType.CSA:
					return Family.CAN;
				case CodeType.AUS:
				case CodeType.AS:
				case CodeType.AS4100:
					return Family.AUS;
				case CodeType.CHN:
				case CodeType.GB_ChiNA:
				case CodeType.GB:
				case CodeType.CN:
				case CodeType.GB50017_2003:
					return Family.CHN;
				case CodeType.HKG:
				case CodeType.HongKong:
					return Family.HK;
				case CodeType.IND:
				case CodeType.IS:
				case CodeType.INDIA:
				case CodeType.INS3451_2018:
					return Family.IND;
				default:
					return Family.EN;
			}
		}
	}
}
