using System.Windows.Media;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The colours that the 3D scene of a connection draws its items with, and how transparent it draws them.
	/// The settings keep it as XML (<c>PaletteSettingsDataManager</c>); a new one holds the program's default palette.
	/// </summary>
	public class PaletteSettingData
	{
		/// <summary>Gets or sets the colour of the bottom of the background.</summary>
		public Color Background1 { get; set; } = Color.FromArgb(255, 255, 255, 255);

		/// <summary>Gets or sets the colour of the top of the background.</summary>
		public Color Background2 { get; set; } = Color.FromArgb(255, 255, 255, 255);

		/// <summary>Gets or sets the colour of the members.</summary>
		public Color Members { get; set; } = Color.FromArgb(255, 150, 190, 240);

		/// <summary>Gets or sets the colour of the plates.</summary>
		public Color Plates { get; set; } = Color.FromArgb(255, 50, 75, 140);

		/// <summary>Gets or sets the colour of the bolts.</summary>
		public Color Bolts { get; set; } = Color.FromArgb(255, 255, 210, 0);

		/// <summary>Gets or sets the colour of the welds.</summary>
		public Color Welds { get; set; } = Color.FromArgb(255, 255, 210, 0);

		/// <summary>Gets or sets the colour of the concrete blocks.</summary>
		public Color Concrete { get; set; } = Color.FromArgb(255, 180, 180, 180);

		/// <summary>Gets or sets how transparent the items are drawn.</summary>
		public Transparency TransparencySetting { get; set; }

		/// <summary>Gets or sets the colour of the current item.</summary>
		public Color Current { get; set; } = Color.FromArgb(255, 243, 110, 34);

		/// <summary>Gets or sets the colour of the supports.</summary>
		public Color Support { get; set; } = Color.FromArgb(255, 255, 0, 0);

		/// <summary>Gets or sets the colour of the loads.</summary>
		public Color Load { get; set; } = Color.FromArgb(255, 124, 252, 0);

		/// <summary>Gets or sets the colour of the timber members.</summary>
		public Color Timber { get; set; } = Color.FromArgb(255, 244, 164, 96);

		/// <summary>Gets or sets the colour of the leader lines and their texts.</summary>
		public Color LeaderLineText { get; set; } = Color.FromArgb(255, 196, 50, 208);

		/// <summary>Gets or sets the colour of the cross-sections.</summary>
		public Color Section { get; set; } = Color.FromArgb(255, 0, 112, 192);

		/// <summary>Gets or sets the colour of the reinforcement (the member application's palette).</summary>
		public Color Reinforcement { get; set; } = Color.FromArgb(255, 165, 42, 42);

		/// <summary>Gets or sets the selection palette's colour of the joints (by default the members' colour).</summary>
		public Color ColorGeneral { get; set; } = Color.FromArgb(255, 150, 190, 240);

		/// <summary>Gets or sets the selection palette's colour of the welds that depend on primary members (by default the welds' colour).</summary>
		public Color ColorWeldPrim { get; set; } = Color.FromArgb(255, 255, 210, 0);

		/// <summary>Gets or sets the selection palette's colour of the bolts (by default the bolts' colour).</summary>
		public Color ColorBolts { get; set; } = Color.FromArgb(255, 255, 210, 0);

		/// <summary>Gets or sets the selection palette's colour of the members in interaction (by default the members' colour).</summary>
		public Color ColorMemberInic { get; set; } = Color.FromArgb(255, 150, 190, 240);

		/// <summary>Gets or sets the selection palette's colour of the members in precise check (by default the plates' colour).</summary>
		public Color ColorMemberSec { get; set; } = Color.FromArgb(255, 50, 75, 140);

		/// <summary>Gets or sets the selection palette's colour of the foundations (by default the concrete blocks' colour).</summary>
		public Color ColorFoundation { get; set; } = Color.FromArgb(255, 180, 180, 180);

		/// <summary>Gets or sets the selection palette's colour of the selection (by default the current item's colour).</summary>
		public Color ColorSelValue { get; set; } = Color.FromArgb(255, 243, 110, 34);

		/// <summary>Gets or sets the selection palette's colour of the welds that depend on subsidiary members (by default the welds' colour).</summary>
		public Color ColorWeldSec { get; set; } = Color.FromArgb(255, 255, 210, 0);

		/// <summary>Gets or sets the selection palette's colour of the pinned members (by default the members' colour).</summary>
		public Color ColorMemberPin { get; set; } = Color.FromArgb(255, 150, 190, 240);

		/// <summary>Gets or sets the selection palette's colour of the joints with a warning (by default the supports' colour).</summary>
		public Color ColorWarning { get; set; } = Color.FromArgb(255, 255, 0, 0);

		/// <summary>Gets the default selection palette: a new palette, which holds the program's default colours.</summary>
		/// <returns>The default palette.</returns>
		public static PaletteSettingData GetDefaultPaletteSelectionData()
		{
			return new PaletteSettingData();
		}
	}
}
