using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Sync;
using SyneLin.WsLib;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// A library of cross-sections, as a project's section names it by its LibraryId: it builds the
	/// section that an item's library data describes.
	/// </summary>
	public interface ICssItem
	{
		/// <summary>The factory that builds this library's sections for one project.</summary>
		CssFactory GetLocalCssFactory();

		/// <summary>
		/// The section of the item's data, built by the factory; null where the data names no
		/// section that the factory can build. The material table and the id are those of the
		/// project that asks.
		/// </summary>
		ICrossSection GetCrossSection(LibItemData data, CssFactory factory, IMaterialContainerConversionTable materials = null, int id = 0);
	}
}
