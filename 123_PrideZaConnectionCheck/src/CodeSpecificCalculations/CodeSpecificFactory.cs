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
		public static T CreateCodeSpecificObject<T>(CodeType codeType)
		{
			CodeFamily family = codeType.GetFamily();
			object result = null;
			if (typeof(T) == typeof(IDetailingConstraints))
			{
				switch (family)
				{
					case CodeFamily.AISC: result = new DetailingConstraintsAISC(); break;
					case CodeFamily.CAN: result = new DetailingConstraintsCISC(); break;
					case CodeFamily.AUS: result = new DetailingConstraintsAUS(); break;
					case CodeFamily.CHN: result = new DetailingConstraintsCHN(); break;
					case CodeFamily.HK: result = new DetailingConstraintsHK(); break;
					case CodeFamily.IND: result = new DetailingConstraintsIS(); break;
					default: result = new DetailingConstraintsEN(); break;
				}
			}
			else if (typeof(T) == typeof(IBoltBearingDistancesCalculator))
			{
				if (family == CodeFamily.AISC || family == CodeFamily.CAN)
				{
					result = new BoltBearingCalculatorAISC();
				}
				else if (family == CodeFamily.AUS)
				{
					result = new BoltBearingCalculatorAUS();
				}
			}
			else if (typeof(T) == typeof(IConeBreakoutSpecificCheck))
			{
				result = family == CodeFamily.AISC || family == CodeFamily.CAN ? new ConeBreakoutChecksAISC() : new ConeBreakoutChecksAUS();
			}

			if (result == null)
			{
				throw new NotSupportedException($"{typeof(T).Name} has no calculation for the code {codeType}.");
			}

			return (T)result;
		}
	}
}
