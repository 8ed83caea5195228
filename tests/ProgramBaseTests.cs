using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Prism.Events;
using PrideZa.Diagnostics;
using PrideZa.License.Exceptions;
using PrideZa.License.Seat;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Properties;
using SyneLin.WsLib;
using Unity;
using Xunit;

namespace Tests
{
	// The base of the suite's WPF programs (086's WsApp and ApplicationBase) derives from WPF's
	// Application, which does not load under Mono. These tests go the base's start as it runs it:
	// its seat reservation and its settings, then the stores and events it joins.
	public class ProgramBaseTests
	{
		// WsApp_Startup (ApplicationBase's OnStartup does the same) reserves a seat through 086's
		// LicenseClient on a pool thread before the program's own start. No licence server grants one:
		// the start stops there, with the refusal that the error handler turns into the exit code;
		// WsOnStartup is never reached.
		[Fact]
		public void BaseStartStopsAtTheSeatRefusal()
		{
			MethodInfo reserveSeat = typeof(ISeatReservation).Assembly.GetType("SyneLin.WsBase.LicenseClient").GetMethod("ReserveSeat");
			ISeatReservation reservedSeat = null;
			var failure = Assert.Throws<AggregateException>(() => Task.Run(async () => reservedSeat = await (Task<ISeatReservation>)reserveSeat.Invoke(null, null)).Wait());

			Assert.Null(reservedSeat);
			Assert.Equal("Seat was not reserved.", Assert.IsType<LicenseException>(failure.GetNonAggregatedException()).Message);
		}

		// The preferences dialog's Save keeps the language chosen in the shared settings, where the
		// next start reads it.
		[Fact]
		public void PreferencesSaveKeepsTheLanguageForTheNextStart()
		{
			string savedLanguage = SharedAppSettings.Default.UILanguage;
			try
			{
				new WsAppPreferencesVM(null) { SelectedLang = new LangRec("Deutsch", "de-DE") }.Save();
				SharedAppSettings.Default.Reload();

				Assert.Equal("de-DE", SharedAppSettings.Default.UILanguage);
			}
			finally
			{
				CultureInfo.DefaultThreadCurrentUICulture = null;
				SharedAppSettings.Default.UILanguage = savedLanguage;
				SharedAppSettings.Default.Save();
			}
		}

		// WsApp keeps its settings per sub-application and the connection editor its library data
		// per design code: one type under several keys stays apart, a key never written reads as
		// nothing (WsApp then writes its defaults), and writing nothing forgets what was kept. The
		// projects' temporary folders stand in its TempWS folder (DataControllerBase.SetTempDirID), the
		// one that the automation's programs and IdeaProject's projects use; by default it lies in the
		// suite's folder, where the connection browser keeps its cache.
		[Fact]
		public void SettingsStorageKeepsEachKeyApartAndForgetsWhatIsWrittenNull()
		{
			string suiteDir = Path.GetDirectoryName(PrideZa.ConDesignProposer.ConDesignProposer.CacheFolderPath);
			Assert.Equal(suiteDir, SettingsStorage.AppMainDir);
			Assert.Equal(suiteDir, Path.GetDirectoryName(new PrideZa.AppAutomation.ApplicationConfig().ApplicationTempDir));

			string dir = Path.Combine(Path.GetTempPath(), "ProgramBaseTests", Guid.NewGuid().ToString());
			SettingsStorage.AppMainDir = dir;
			try
			{
				SettingsStorage.WriteData(new LibItemData { ShortName = "EN 1993" }, "EC");
				SettingsStorage.WriteData(new LibItemData { ShortName = "AISC 360" }, "AISC");

				Assert.Equal("EN 1993", SettingsStorage.ReadData<LibItemData>("EC").ShortName);
				Assert.Equal("AISC 360", ((LibItemData)SettingsStorage.ReadData(typeof(LibItemData), "AISC")).ShortName);
				Assert.Null(SettingsStorage.ReadData<LibItemData>("CSA"));

				SettingsStorage.WriteData<LibItemData>(null, "EC");

				Assert.Null(SettingsStorage.ReadData<LibItemData>("EC"));
				Assert.NotNull(SettingsStorage.ReadData<LibItemData>("AISC"));
				Assert.Equal(Path.Combine(dir, "TempWS"), SettingsStorage.TempWsDir());
				Assert.Equal(Path.GetFileName(new PrideZa.AppAutomation.ApplicationConfig().ApplicationTempDir), Path.GetFileName(SettingsStorage.TempWsDir()));
			}
			finally
			{
				SettingsStorage.AppMainDir = null;
				Directory.Delete(dir, true);
			}
		}

		// Changed units are announced to the controllers: the navigator publishes its status again,
		// so the texts that show units are rebuilt.
		[Fact]
		public void UnitsChangeMakesTheNavigatorPublishItsStatusAgain()
		{
			var container = new UnityContainer();
			var events = new EventAggregator();
			container.RegisterInstance<IEventAggregator>(events);
			var navigator = new Navigator(container);
			NavigatorEventArg<object> published = null;
			events.GetEvent<NavigatorEvent<object>>().Subscribe(arg => published = arg);

			events.GetEvent<UnitsSettingsChangedEvent>().Publish(true);

			Assert.NotNull(published);
			Assert.Equal((int)Screen.Empty, published.Status);
		}

		private enum Screen
		{
			Model = 1,
			Empty = 2,
		}

		private class Navigator : WsNavigatorController<object, IDataViewModel<object, object>, object, Screen>
		{
			public Navigator(IUnityContainer container)
				: base(container, null)
			{
			}

			public override Screen InitialStatus(bool empty) => empty ? Screen.Empty : Screen.Model;

			public override int StatusToInt(Screen status) => (int)status;
		}
	}
}
