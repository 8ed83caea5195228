using System;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MPRL;
using SyneLin.MprlModel;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Makes the project's cross-sections from the sections of the material and profile library
	/// (MPRL).
	/// </summary>
	public static class MprlToolsForCrossSection2
	{
		/// <summary>
		/// The section of the library entry named <paramref name="name"/> in the table
		/// <paramref name="tableId"/> (all tables the filter lets through when empty), of the given
		/// material; null when the library has no such section or its shape can't be drawn.
		/// </summary>
		public static ICrossSection CreateCrossSection(string name, Guid tableId, IMaterial material, IMprlManager mprl, IMprlFilter filter)
		{
			return new CssFactory(null, mprl).CreateCrossSection(name, material, tableId, filter);
		}

		/// <summary>The section of a library element, made by the given factory; null where the element is no section with a shape that can be drawn.</summary>
		public static ICrossSection CreateCrossSection(IMprlElement element, IMaterial material, CssFactory factory, bool addToStorage)
		{
			return (factory ?? new CssFactory(null)).CreateCrossSection(element, material, addToStorage);
		}
	}
}
