using GALVENO.Services.Common;
using GALVENO.Services.Common.Setup;
using GALVENO.Services.Setup;

namespace GALVENO.Services.CommonUI.Setup
{
	/// <summary>
	/// The settings dialog's model: the setups it shows (material prices, 3D scene, palette, the
	/// checks' setup and imports). It edits none of them in place, so saving changes nothing.
	/// </summary>
	public class MainSetupVM
	{
		public MainSetupVM(IMaterialPriceSetup materialPriceSetup, IScene3DSetup scene3DSetup, IPaletteSettingItems paletteSettings,
			object checkSetup, IImportToIDSetup importToIDSetup)
		{
			MaterialPriceSetup = materialPriceSetup;
			Scene3DSetup = scene3DSetup;
			PaletteSettings = paletteSettings;
			CheckSetup = checkSetup;
			ImportToIDSetup = importToIDSetup;
		}

		public IMaterialPriceSetup MaterialPriceSetup { get; }

		public IScene3DSetup Scene3DSetup { get; }

		public IPaletteSettingItems PaletteSettings { get; }

		public object CheckSetup { get; }

		public IImportToIDSetup ImportToIDSetup { get; }

		public bool IsOpen { get; private set; } = true;

		/// <summary>Whether a setup changed; the setups are read-only here, so none did.</summary>
		public bool Save()
		{
			return false;
		}

		public void Close()
		{
			IsOpen = false;
		}
	}
}
