using CI.ApplicationSettings;
using CI.ApplicationSettings.Cost;
using CI.ApplicationSettings.PreDesign;
using CI.Units;
using PrideZa.SettingsStore.SettingsFactory;
using Xunit;

namespace Tests
{
	public class CommonTypesTests
	{
		// A design code's default settings: the pre-design rounds in metres for no unit system and
		// SI, in US steps for US, and has none for other systems; the costs are priced by the code.
		// A project's country code gives the code family whose settings and name it takes: an
		// American project the AISC settings, a Canadian one the CISC settings under the name CSA, an
		// SIA one the SIA code type (under whichever of its names the code prints);
		// the factory names the templates' code, and a code without a factory of its own falls back
		// to the Eurocode one.
		[Fact]
		public void CountryCodeGivesItsCodeFamily()
		{
			Assert.IsType<SettingsFactoryAISC>(new SettingsFactoryCreator(CI.Common.CountryCodeExtensions.GetCodeType(GALVENO.CountryCode.American)).CreateSettingsFactory());
			Assert.Equal("AISC", new SettingsFactoryCreator(SyneLin.WsLibCssService.CodeType.AISC).CreateSettingsFactory().GetDesignCodeName());
			Assert.Equal("EN", new SettingsFactoryCreator(SyneLin.WsLibCssService.CodeType.EC).CreateSettingsFactory().GetDesignCodeName());
			Assert.Equal(SyneLin.WsLibCssService.CodeType.CISC, CI.Common.CountryCodeExtensions.GetCodeType(GALVENO.CountryCode.Canada));
			Assert.Equal("CSA", CI.Common.CountryCodeExtensions.GetCodeName(GALVENO.CountryCode.Canada));
			Assert.Equal(SyneLin.WsLibCssService.CodeType.SIA, CI.Common.CountryCodeExtensions.GetCodeType(GALVENO.CountryCode.SIA));
		}

		[Fact]
		public void CodeFactoryGivesDefaultSettingsByUnitSystem()
		{
			var factory = new SettingsFactoryECEN();
			var metric = (IPDSettings)factory.CreateDefaultPDSettings(default(EUnitSystem));
			Assert.Equal(SettingsType.PreDesign, metric.GetSettingsType());
			Assert.Equal(PreferredRounding.SI, metric.PreferredRounding);
			Assert.Equal(0.005, metric.PrecisionRoundingPlate, 9);
			var us = (IPDSettings)factory.CreateDefaultPDSettings(EUnitSystem.US);
			Assert.Equal(PreferredRounding.USCustomary, us.PreferredRounding);
			Assert.Equal(0.003175, us.PrecisionRoundingPlate, 9);
			Assert.Null(factory.CreateDefaultPDSettings(EUnitSystem.Eurocodes));

			var cost = (ICostSettings)factory.CreateDefaultCostSettings();
			Assert.Equal(SettingsType.Cost, cost.GetSettingsType());
			Assert.Equal("€", cost.Currency);
			Assert.Equal(50, cost.ButtWeldsCost[0].Value);
			Assert.Equal(factory.GetDefaultCost(CostItemType.Bolt), cost.BoltGradesCost[0].CostItems[0].Value);
		}
	}
}
