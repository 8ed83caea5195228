using System;
using System.Collections.Generic;
using System.IO;
using CI.Units;
using GALVENO;
using SyneLin.WsBase.Settings;
using SyneLin.WsCommon;
using Xunit;

namespace Tests
{
	public class MemberAppTests
	{
		// The member app's first-run setup (116's App.OnStartup): a first start finds no settings in
		// its product folder; the country the user chose is saved there, and the restarted app reads
		// it back and proposes it again. A saved country that the app doesn't offer is not proposed.
		[Fact]
		public void FirstRunChoiceIsSavedAndProposedAfterTheRestart()
		{
			string productDirectory = Path.Combine(Path.GetTempPath(), "MemberAppTests-" + Guid.NewGuid().ToString("N"));
			try
			{
				Assert.False(ConfigurationService.AppSettingsExists(productDirectory));
				IList<CountryCode> countries = CountryCodeHelper.GetSupportedCountries();

				CountryCodeHelper.SetDefaultCountry(CountryCode.DesignCodeIndiaIS);
				ConfigurationService.Save(productDirectory, true);
				CountryCodeHelper.SetDefaultCountry(CountryCode.DesignCodeChinaGB);
				ConfigurationService.Load(productDirectory);

				Assert.True(ConfigurationService.AppSettingsExists(productDirectory));
				CountryCode country = default;
				EUnitSystem units = default;
				CountryCodeHelper.GetDefaults(countries, ref country, ref units);
				Assert.Equal(CountryCode.DesignCodeIndiaIS, country);

				CountryCodeHelper.GetDefaults(new List<CountryCode> { CountryCode.DesignCodeChinaGB }, ref country, ref units);
				DesignCodeFilterFactory.ResolveDefaultCodeAndUnit(countries, out CountryCode cultureCountry, out _);
				Assert.Equal(cultureCountry, country);
			}
			finally
			{
				if (Directory.Exists(productDirectory))
				{
					Directory.Delete(productDirectory, true);
				}
			}
		}
	}
}
