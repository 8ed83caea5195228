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
		// The checkbot keeps the last project settings in its settings file: saved, they load back the same.
		[Fact]
		public void SavedProjectSettingsLoadBack()
		{
			ProjectSettingsCBT settings = ProjectSettingsCBT.Default(CountryCode.ECEN, MaterialType.Steel);
			settings.Name = "Hall A";
			settings.EnableFatigue = true;
			settings.DesignWorkingTime = 100;

			SettingsManager.SaveSettngs(settings);
			ProjectSettingsCBT loaded = SettingsManager.LoadSettings();

			Assert.Equal("Hall A", loaded.Name);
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
