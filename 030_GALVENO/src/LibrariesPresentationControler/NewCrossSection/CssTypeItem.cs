/*
 * Describes one node of the cross-section type tree: name, section type, optional children and the
 * creator that builds it.
 */
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
	public class CssTypeItem
	{
		public CssTypeItem(string name, CssType cssType, List<CssTypeItem> subitems, ICreateCrossSection creator)
		{
			Name = name;
			CrossSectionType = cssType;
			SubItems = subitems;
			Creator = creator;
		}

		/// <summary>
		/// SubItems and Creator stay null until assigned.
		/// </summary>
		public CssTypeItem()
		{
		}

		public string Name { get; set; }

		public CssType CrossSectionType { get; set; }

		public List<CssTypeItem> SubItems { get; set; }

		public ICreateCrossSection Creator { get; set; }
	}
}
