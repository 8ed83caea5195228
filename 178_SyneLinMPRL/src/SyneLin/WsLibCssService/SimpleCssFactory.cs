using System.Globalization;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// Makes the simple cross-sections that the library commands store.
	/// </summary>
	public static class SimpleCssFactory
	{
		/// <summary>
		/// A plate of the thickness given in millimetres as text (e.g. "12.00"), written in the
		/// current culture or the invariant one.
		/// </summary>
		public static PlateMprlData Plate_T(string thickness)
		{
			double mm;
			if (!double.TryParse(thickness, NumberStyles.Float, CultureInfo.CurrentCulture, out mm))
			{
				mm = double.Parse(thickness, NumberStyles.Float, CultureInfo.InvariantCulture);
			}

			return new PlateMprlData { Thickness = mm / 1000.0 };
		}

		/// <summary>
		/// The library data of a rolled section: its library entry and its material, the records
		/// that CssItemFactory builds the section from.
		/// </summary>
		public static SyneLin.WsLib.LibItemData CreateSimpleRolledData(CssMprlData css, MaterialMprlData material)
		{
			var define = new SyneLin.WsLib.LibItemDefine();
			define.AddObject(1, nameof(CssMprlData), string.Empty, css);
			define.AddObject(2, nameof(MaterialMprlData), string.Empty, material ?? new MaterialMprlData());
			return define.InitData;
		}
	}
}
