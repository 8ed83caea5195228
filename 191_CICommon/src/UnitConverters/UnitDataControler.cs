using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Holds the unit chosen for each kind of quantity, and turns values from the SI base units
	/// (m, kg, N, Pa, rad, s, K) into those units and back.
	/// </summary>
	public sealed class UnitDataControler
	{
		private const double Inch = 1 / 0.0254;
		private const double Foot = 1 / 0.3048;
		private const double Kip = 1 / 4448.2216152605;
		private const double Ksi = Kip / Inch / Inch;

		private static readonly Lazy<UnitDataControler> instance = new Lazy<UnitDataControler>(() => new UnitDataControler());

		private UnitDataControler()
		{
			var data = new Dictionary<UnitsEnum, IUnitsDataItem>();
			void Add(UnitsEnum key, int decimals, params Unit[] units) => data[key] = new UnitsDataItem(key, decimals, units);
			Unit Mm() => new Unit("mm", 1000);
			Unit In() => new Unit("in", Inch, UnitFormat.Fraction);
			Unit M() => new Unit("m", 1);
			Unit Ft() => new Unit("ft", Foot, UnitFormat.Imperial);
			Unit None() => new Unit(string.Empty, 1);
			Unit KN() => new Unit("kN", 1e-3);
			Unit KipU() => new Unit("kip", Kip);
			Unit Percent() => new Unit("%", 100);

			Add(UnitsEnum.Undefined, 2, None());
			Add(UnitsEnum.NoUnit, 2, None());
			Add(UnitsEnum.PL, 1, Mm(), In());
			Add(UnitsEnum.GL, 3, M(), Ft());
			Add(UnitsEnum.Length, 1, Mm(), In());
			Add(UnitsEnum.Lenght, 3, M(), Ft());
			Add(UnitsEnum.LengthSpecial, 4, Mm(), In());
			Add(UnitsEnum.GPosition, 3, M(), Ft());
			Add(UnitsEnum.PhyLengthSection, 1, Mm(), In());
			Add(UnitsEnum.PhyLengthStruct, 3, M(), Ft());
			Add(UnitsEnum.Thickness, 1, Mm(), In());
			Add(UnitsEnum.Meter, 3, M());
			Add(UnitsEnum.Milimeter, 1, Mm());
			Add(UnitsEnum.Point, 1, new Unit("pt", 72 * Inch));
			Add(UnitsEnum.PhyAngle, 1, new Unit("°", 180 / System.Math.PI));
			Add(UnitsEnum.NoUnits, 2, None());
			Add(UnitsEnum.Number, 0, None());
			Add(UnitsEnum.DimensionlessExtraPrecise, 6, None());
			Add(UnitsEnum.Mass, 1, new Unit("kg", 1), new Unit("lb", 1 / 0.45359237));
			Add(UnitsEnum.Force, 1, KN(), KipU());
			Add(UnitsEnum.Moment, 1, new Unit("kNm", 1e-3), new Unit("kip·ft", Kip * Foot));
			Add(UnitsEnum.Stress, 1, new Unit("MPa", 1e-6), new Unit("ksi", Ksi));
			Add(UnitsEnum.Coeff, 2, None());
			Add(UnitsEnum.Strain, 2, new Unit("‰", 1000));
			Add(UnitsEnum.PLL, 0, new Unit("mm²", 1e6), new Unit("in²", Inch * Inch));
			Add(UnitsEnum.PLLL, 0, new Unit("mm³", 1e9), new Unit("in³", System.Math.Pow(Inch, 3)));
			Add(UnitsEnum.PLLLL, 0, new Unit("mm⁴", 1e12), new Unit("in⁴", System.Math.Pow(Inch, 4)));
			Add(UnitsEnum.PLLLLLL, 0, new Unit("mm⁶", 1e18), new Unit("in⁶", System.Math.Pow(Inch, 6)));
			Add(UnitsEnum.GLL, 3, new Unit("m²", 1), new Unit("ft²", Foot * Foot));
			Add(UnitsEnum.GLLL, 3, new Unit("m³", 1), new Unit("ft³", System.Math.Pow(Foot, 3)));
			Add(UnitsEnum.PLL_L, 0, new Unit("mm²/m", 1e6), new Unit("in²/ft", Inch * Inch / Foot));
			Add(UnitsEnum.F_L, 2, new Unit("kN/m", 1e-3), new Unit("kip/ft", Kip / Foot));
			Add(UnitsEnum.M_L, 2, new Unit("kNm/m", 1e-3), new Unit("kip·ft/ft", Kip));
			Add(UnitsEnum.CrackWidth, 2, Mm(), In());
			Add(UnitsEnum.Deflection, 1, Mm(), In());
			Add(UnitsEnum.Rotation, 2, new Unit("mrad", 1000));
			Add(UnitsEnum.Curvature, 4, new Unit("1/m", 1), new Unit("1/ft", 1 / Foot));
			Add(UnitsEnum.ReinfRatio, 2, Percent());
			Add(UnitsEnum.RelativeHumidity, 0, Percent());
			Add(UnitsEnum.Time, 0, new Unit("d", 1 / 86400.0));
			Add(UnitsEnum.ShortTime, 1, new Unit("h", 1 / 3600.0));
			Add(UnitsEnum.UnitWeight, 1, new Unit("kg/m³", 1), new Unit("lb/ft³", 1 / 0.45359237 / System.Math.Pow(Foot, 3)));
			Add(UnitsEnum.MassToVolume, 0, new Unit("kg/m³", 1), new Unit("lb/ft³", 1 / 0.45359237 / System.Math.Pow(Foot, 3)));
			Add(UnitsEnum.BendingStiffness, 1, new Unit("kNm²", 1e-3), new Unit("kip·ft²", Kip * Foot * Foot));
			Add(UnitsEnum.AxialStiffness, 1, KN(), KipU());
			Add(UnitsEnum.STIF_F_G, 1, new Unit("kN/m", 1e-3), new Unit("kip/ft", Kip / Foot));
			Add(UnitsEnum.STIF_FG_Angle, 1, new Unit("kNm/rad", 1e-3), new Unit("kip·ft/rad", Kip * Foot));
			Add(UnitsEnum.Temperature, 1, new Unit("°C", 1, UnitFormat.Decimal, -273.15));
			Add(UnitsEnum.UnitPrice, 2, new Unit("/kg", 1));
			Add(UnitsEnum.ReinforcementSlip, 3, Mm(), In());
			Add(UnitsEnum.CheckValue, 1, Percent());
			Add(UnitsEnum.Ratio, 3, None());
			Add(UnitsEnum.G1L, 4, new Unit("1/m", 1), new Unit("1/ft", 1 / Foot));
			this.UnitsData = new UnitsData(Enum.GetValues(typeof(UnitsEnum)).Cast<UnitsEnum>().Select(k => data[k]).ToList());
			this.Setting = new UnitsSetting(this.UnitsData);
			this.Setting.Load();
			this.UnitsData.AplyUnitsSetting(this.Setting);
		}

		/// <summary>Gets the one instance.</summary>
		public static UnitDataControler Instance => instance.Value;

		/// <summary>
		/// Gets or sets whether the running program is a Ws program, whose choice of units is kept
		/// apart from the other programs'; set before the units are first used.
		/// </summary>
		public static bool IsWsSettings { get; set; }

		/// <summary>Gets the units of every kind of quantity.</summary>
		public UnitsData UnitsData { get; }

		/// <summary>Gets the user's choice of units that the values are shown in.</summary>
		public UnitsSetting Setting { get; private set; }

		/// <summary>Returns a copy of the choice of units, to edit apart from the one in use.</summary>
		public UnitsSetting CopySetting()
		{
			return this.Setting.Copy();
		}

		/// <summary>Makes the choice of units the one in use.</summary>
		public void RewriteSetting(IUnitSetting setting)
		{
			this.UnitsData.AplyUnitsSetting(setting);
			if (setting is UnitsSetting choice)
			{
				this.Setting = choice;
			}
		}

		/// <summary>Gets the units of a kind of quantity.</summary>
		public IUnitsDataItem UnitDataObject(UnitsEnum key)
		{
			return this.UnitsData.Data[(int)key];
		}

		/// <summary>Turns a value in the SI base unit into the unit chosen for the kind of quantity.</summary>
		public double Convert(UnitsEnum key, double value)
		{
			return this.UnitDataObject(key).SelectedUnit.Convert(value);
		}

		/// <summary>Turns a value in the unit chosen for the kind of quantity into the SI base unit.</summary>
		public double ConvertBack(UnitsEnum key, double value)
		{
			return this.UnitDataObject(key).SelectedUnit.ConvertBack(value);
		}
	}
}
