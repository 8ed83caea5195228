using GALVENO.Services.Common.Setup;
using GALVENO.UI.Services.Setup.MainSetup;
using SyneLin.WsBase.Properties;
using Xunit;

namespace Tests
{
	public class SceneSetupTests
	{
		// The preferences dialogs (101's PreferencesVM, 026's SettingsViewModel, 158's preferences
		// context) make their 3D scene page over a new setup for the main options; their palette
		// pages carry WPF colours, which don't load under Mono, so the page goes alone here. An
		// edit stays in the page until Commit writes it into the setup; Save keeps it as the
		// user's setting, and the setup that the views make next reads it back.
		[Fact]
		public void SceneSetupEditedCommittedAndSavedIsReadBack()
		{
			string saved = SharedAppSettings.Default.Scene3DSetup;
			try
			{
				var setup = new Scene3DSetup();
				var page = new Scene3DSetupVM(setup, forMainOptions: true);
				bool shade = !setup.Shade;
				page.Shade = shade;
				page.ForceScale = 2.5;
				Assert.NotEqual(shade, setup.Shade);

				Assert.True(page.Commit());
				Assert.Equal(shade, setup.Shade);
				Assert.Equal(2.5, setup.GetForceScale());
				page.Save();

				var readBack = new Scene3DSetup();
				Assert.Equal(shade, ((IScene3DSetup)readBack).Shade);
				Assert.Equal(2.5, readBack.GetForceScale());
			}
			finally
			{
				SharedAppSettings.Default.Scene3DSetup = saved;
				SharedAppSettings.Default.Save();
			}
		}
	}
}
