namespace GALVENO.UI.Services
{
	using System.Collections.Generic;
	using CI.Common;

	/// <summary>
	/// A program's presentation settings as the settings window shows them: its sections, one
	/// page each, and the page that was shown last.
	/// </summary>
	public interface ISettings
	{
		/// <summary>Gets the sections of the settings.</summary>
		IEnumerable<ISettingsData> Items { get; }

		/// <summary>Gets or sets the index of the page shown when the window last closed.</summary>
		int LastSelectedIndex { get; set; }
	}
}
