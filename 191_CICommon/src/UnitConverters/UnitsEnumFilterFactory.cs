using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The kinds of quantity that a program's units dialog offers.
	/// </summary>
	public static class UnitsEnumFilterFactory
	{
		/// <summary>The kinds that only concrete and its reinforcement or tendons have.</summary>
		private static readonly UnitsEnum[] ConcreteOnly =
		{
			UnitsEnum.PLL_L, UnitsEnum.CrackWidth, UnitsEnum.ReinfRatio, UnitsEnum.RelativeHumidity, UnitsEnum.Time,
			UnitsEnum.ShortTime, UnitsEnum.ReinforcementSlip, UnitsEnum.G1L,
		};

		/// <summary>Every kind but those of concrete, for the steel programs.</summary>
		public static IList<UnitsEnum> CreateFilterForSteel()
		{
			return Enum.GetValues(typeof(UnitsEnum)).Cast<UnitsEnum>().Except(ConcreteOnly).ToList();
		}
	}
}
