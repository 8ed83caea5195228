using System.Collections.Generic;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// The palette of a project: the colours the scenes draw with.
	/// </summary>
	public interface IPaletteSettingItems
	{
		List<IPaletteItem> PaletteItems { get; }
	}
}
