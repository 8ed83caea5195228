using System;
using System.IO;
using GALVENO;
using PrideZa.Store;
using PrideZa.ViewModels;
using Xunit;
using MaterialType = SyneLin.WsLibCssService.MaterialType;

namespace Tests
{
	public class CheckbotSettingsFileTests
	{
		// The checkbot keeps the last project settings in its settings file: saved, they load back the same
		// (a name of this run's own, so that a file an earlier run left can't pass for the saved one).
		[Fact]
		public void SavedProjectSettingsLoadBack()
		{
			ProjectSettingsCBT settings = ProjectSettingsCBT.Default(CountryCode.ECEN, MaterialType.Steel);
			string name = "Hall " + Guid.NewGuid().ToString("N");
			settings.Name = name;
			settings.EnableFatigue = true;
			settings.DesignWorkingTime = 100;

			SettingsManager.SaveSettngs(settings);
			ProjectSettingsCBT loaded = SettingsManager.LoadSettings();

			Assert.Equal(name, loaded.Name);
			Assert.Equal(CountryCode.ECEN, loaded.CountryCode);
			Assert.Equal(MaterialType.Steel, loaded.ProjectType);
			Assert.True(loaded.EnableFatigue);
			Assert.Equal(100, loaded.DesignWorkingTime);
			Assert.Equal(0.65, loaded.RelativeHumidity);
		}

		// A damaged settings file is reported as an ApplicationException that carries the reader's error.
		[Fact]
		public void DamagedSettingsFileIsReported()
		{
			File.WriteAllText(AppPaths.SettingsFilePath, "<ProjectSettingsCBT><Name>");

			ApplicationException error = Assert.Throws<ApplicationException>(() => SettingsManager.LoadSettings());

			Assert.StartsWith("Failed to load ProjectSettingsCBT!", error.Message);
		}
	}
}
