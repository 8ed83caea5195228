using System.Windows.Media;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// A colour of the palette, named after what it is used for.
	/// </summary>
	public class PaletteItem : IPaletteItem
	{
		private Color color;

		public PaletteItem(PaletteSettingItem paletteSettingItem, Color color)
		{
			PaletteSettingItem = paletteSettingItem;
			this.color = color;
		}

		public string Name => PaletteSettingItem.ToString();

		public PaletteSettingItem PaletteSettingItem { get; set; }

		public Color Color
		{
			get { return color; }
			set
			{
				if (color != value)
				{
					color = value;
					IsDirty = true;
				}
			}
		}

		public bool IsDirty { get; set; }

		public void Copy(IPaletteItem source)
		{
			PaletteSettingItem = source.PaletteSettingItem;
			Color = source.Color;
		}
	}
}
