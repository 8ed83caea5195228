using System.Windows.Media;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// One colour of the palette; IsDirty tells the scene that it changed and must be redrawn.
	/// </summary>
	public interface IPaletteItem
	{
		string Name { get; }

		PaletteSettingItem PaletteSettingItem { get; set; }

		Color Color { get; set; }

		bool IsDirty { get; set; }

		void Copy(IPaletteItem source);
	}
}
