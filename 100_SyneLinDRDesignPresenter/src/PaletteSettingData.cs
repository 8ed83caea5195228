using System.Windows.Media;
using DRDModeler.DRDPlugIn;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// The colours that the scenes of a detail (DRD) draw its items with, and how transparent they draw them.
	/// The settings keep it as XML (<c>PaletteSettingsDataManager</c>); a new one holds the program's default palette.
	/// </summary>
	public class PaletteSettingData
	{
		/// <summary>Gets or sets how transparent the items are drawn.</summary>
		public eDRDesignTransparency TransparencySetting { get; set; }

		/// <summary>Gets or sets the colour of the bottom of the background.</summary>
		public Color Background1 { get; set; } = Color.FromArgb(255, 255, 255, 255);

		/// <summary>Gets or sets the colour of the top of the background.</summary>
		public Color Background2 { get; set; } = Color.FromArgb(255, 255, 255, 255);

		/// <summary>Gets or sets the colour of the concrete.</summary>
		public Color Concrete { get; set; } = Color.FromArgb(255, 200, 200, 200);

		/// <summary>Gets or sets the colour of the current item.</summary>
		public Color Current { get; set; } = Color.FromArgb(255, 255, 102, 0);

		/// <summary>Gets or sets the colour of the supports.</summary>
		public Color Support { get; set; } = Color.FromArgb(255, 0, 0, 102);

		/// <summary>Gets or sets the colour of the loads.</summary>
		public Color Load { get; set; } = Color.FromArgb(255, 0, 128, 0);

		/// <summary>Gets or sets the colour of the reinforcement bars.</summary>
		public Color ReinforcementBar { get; set; } = Color.FromArgb(255, 165, 42, 42);

		/// <summary>Gets or sets the colour of the stirrups.</summary>
		public Color ReinforcementStirrup { get; set; } = Color.FromArgb(255, 165, 42, 42);

		/// <summary>Gets or sets the colour of the bearing plates.</summary>
		public Color BearingPlate { get; set; } = Color.FromArgb(255, 0, 0, 102);
	}
}
