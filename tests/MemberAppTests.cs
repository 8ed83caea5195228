using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.Units;
using GALVENO;
using SyneLin.WsBase.Settings;
using SyneLin.WsCommon;
using SyneLin.WsLibCssService;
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

		// The first-run setups save the chosen country code as the library code of the name it prints
		// (116's App, 095's SaveWizardSettings: Enum.Parse of its ToString), and a code prints any of
		// its names: every name of every offered code is a library code of that code's family, and the
		// connection app offers the Eurocode first.
		[Fact]
		public void OfferedCodesAreLibraryCodesOfTheirFamilyUnderEachName()
		{
			CodeFamily Family(string name) => ((CodeType)Enum.Parse(typeof(CodeType), name)).GetFamily();
			IList<CountryCode> supported = CountryCodeHelper.GetSupportedCountries();
			IList<CountryCode> available = CountryCodeHelper.GetAvailableCountries();
			Assert.Equal(new[] { CodeFamily.EN, CodeFamily.AISC, CodeFamily.CAN, CodeFamily.AUS, CodeFamily.CHN, CodeFamily.HK, CodeFamily.IND, CodeFamily.SNIP },
				supported.Select(code => Family(code.ToString())).ToArray());
			Assert.Equal(CountryCode.EN, available[0]);
			foreach (CountryCode code in supported.Concat(available))
			{
				IEnumerable<string> names = Enum.GetNames(typeof(CountryCode)).Where(name => Enum.Parse(typeof(CountryCode), name).Equals(code));
				Assert.Equal(Family(code.ToString()), Assert.Single(names.Select(Family).Distinct()));
			}
		}

		// A first start in India proposes the Indian code with metric units: the user's culture is
		// English or Hindi (India) there ("in-IN" names no culture).
		[Fact]
		public void FirstRunProposesTheIndianCodeInIndia()
		{
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			try
			{
				ConfigurationService.Load(Path.Combine(Path.GetTempPath(), "MemberAppTests-" + Guid.NewGuid().ToString("N")));
				CountryCode country = default;
				EUnitSystem units = EUnitSystem.Imperial;
				foreach (string name in new[] { "en-IN", "hi-IN" })
				{
					System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(name);
					CountryCodeHelper.GetDefaults(CountryCodeHelper.GetSupportedCountries(), ref country, ref units);
					Assert.Equal(CountryCode.DesignCodeIndiaIS, country);
					Assert.Equal(EUnitSystem.Metric, units);
				}
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
