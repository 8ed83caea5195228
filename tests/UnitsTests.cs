using CI.Common.UnitConverters;
using SyneLin.Common;
using SyneLin.WsLib;
using Xunit;

namespace Tests
{
	public class UnitsTests
	{
		// Times are kept in seconds (CI.Mathematics.Conversions) and the concrete report's time columns
		// show them in days, stressing durations in hours: day 28 reads 28 d, 16 h of relaxation 16 h.
		// A unit mass (kg/m³: a material's 7870, reinforcement per concrete volume) reads as it is kept,
		// a stress kept in Pa in MPa (a steel's fy of 355e6 Pa reads 355 MPa).
		[Fact]
		public void ReportTimesAndUnitMassesAreShownInTheirUnits()
		{
			UnitDataControler controler = UnitDataControler.Instance;
			Assert.Equal("d", controler.UnitDataObject(UnitsEnum.Time).SelectedUnit.Sign);
			Assert.Equal(28.0, controler.Convert(UnitsEnum.Time, CI.Mathematics.Conversions.DaysToSystem(28)), 9);
			Assert.Equal(16.0, controler.Convert(UnitsEnum.ShortTime, 57600), 9);
			Assert.Equal("kg/m³", controler.UnitDataObject(UnitsEnum.UnitWeight).SelectedUnit.Sign);
			Assert.Equal(7870.0, controler.Convert(UnitsEnum.UnitWeight, 7870), 9);
			Assert.Equal(355.0, controler.Convert(UnitsEnum.Stress, 355e6), 9);
		}

		// Temperatures are kept in kelvin (a stressing bed's 50 °C and 20 °C, as its defaults set them);
		// the bed's report chapter writes them in °C (its temperature converter's kind of quantity),
		// and a typed °C value is read back in kelvin.
		[Fact]
		public void TemperaturesKeptInKelvinAreShownInCentigrade()
		{
			UnitDataControler controler = UnitDataControler.Instance;
			Assert.Equal("°C", controler.UnitDataObject(UnitsEnum.Temperature).SelectedUnit.Sign);
			Assert.Equal(50.0, controler.Convert(UnitsEnum.Temperature, CI.Mathematics.Conversions.CentigradeToSystem(50)), 9);
			Assert.Equal(293.15, controler.ConvertBack(UnitsEnum.Temperature, 20.0), 9);
		}

		// A parameter of a library item is kept in metres and shown in the unit that the user chose
		// for its kind; a value written in that unit is read back in metres into the item's data.
		// Imperial units keep angles in degrees. The EN connection code setup's check values are
		// ratios (its limit plastic strain 0.05), shown in % as its validation reads them.
		[Fact]
		public void ALibraryLengthIsShownInTheChosenUnitAndReadBack()
		{
			var define = LibItemDefine.Empty;
			define.AddDouble(4, "Width", "Width of the opening", 0.25, TypeUnit.UnitLength);
			define.AddDouble(105, "Limit plastic strain", "Limit plastic strain", 0.05, TypeUnit.Force_Kg);
			LibItemData data = define.InitData.Clone();
			UnitDataControler controler = UnitDataControler.Instance;
			UnitsEnum unit = UnitsProvider.KeyOf((TypeUnit)define.Define[0].Unit);
			Assert.Equal("mm", controler.UnitDataObject(unit).SelectedUnit.Sign);
			Assert.Equal(250.0, controler.Convert(unit, data.ReadDouble(4)), 9);
			UnitsEnum strain = UnitsProvider.KeyOf((TypeUnit)define.Define[1].Unit);
			Assert.Equal("%", controler.UnitDataObject(strain).SelectedUnit.Sign);
			Assert.Equal(5.0, controler.Convert(strain, data.ReadDouble(105)), 9);

			UnitsSetting kept = controler.CopySetting();
			UnitsSetting imperial = controler.CopySetting();
			imperial.Default(1);
			controler.RewriteSetting(imperial);
			try
			{
				Assert.Equal("in", controler.UnitDataObject(unit).SelectedUnit.Sign);
				Assert.Equal(45.0, controler.Convert(UnitsEnum.PhyAngle, System.Math.PI / 4), 9);
				Assert.Equal(0.25 / 0.0254, controler.Convert(unit, data.ReadDouble(4)), 9);
				data.WriteDouble(4, controler.ConvertBack(unit, 12));
				Assert.Equal(0.3048, data.ReadDouble(4), 9);
			}
			finally
			{
				controler.RewriteSetting(kept);
			}

			Assert.Equal(304.8, controler.Convert(unit, data.ReadDouble(4)), 9);
		}
	}
}
