using CI.DataModel;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The name of a cross-section as its user gave it.
	/// </summary>
	public static class CrossSectionNameExtensions
	{
		/// <summary>
		/// The section's name when the user gave it one; an empty string when the name is still the
		/// section's default name (or no name is set).
		/// </summary>
		public static string ExtractUserName(this ICrossSection css)
		{
			string name = css.Name;
			if (string.IsNullOrEmpty(name))
			{
				return string.Empty;
			}

			return css is ElementBase element && name == element.DefaultName ? string.Empty : name;
		}
	}
}
