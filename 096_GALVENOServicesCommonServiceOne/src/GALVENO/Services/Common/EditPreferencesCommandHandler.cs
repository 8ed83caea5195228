using System.Windows;
using GALVENO.Services.Common.Setup;
using GALVENO.Services.Setup;
using GALVENO.StartupApp.Commands.Setting;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// Edits the preferences (material prices, 3D scene, palette, imports) over the given window:
	/// the start-up program's settings dialog, under the name its controller calls it by.
	/// </summary>
	public class EditPreferencesCommandHandler : ShowMainSetupCommand
	{
		public EditPreferencesCommandHandler(Window context, IMaterialPriceSetup materialPriceSetup, IScene3DSetup scene3DSetup,
			IPaletteSettingItems paletteSettings, IImportToIDSetup importToIdSetup)
			: base(context, materialPriceSetup, scene3DSetup, paletteSettings, importToIdSetup)
		{
		}
	}
}
