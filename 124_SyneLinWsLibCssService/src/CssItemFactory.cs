using System;
using System.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.WsLib;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// Gives the library of cross-sections that a LibraryId names. A section's library data holds
	/// its library entry (a CssMprlData record: the entry's name and table) and its material (a
	/// MaterialMprlData record); the section is the factory's drawing of that entry.
	/// </summary>
	public static class CssItemFactory
	{
		public static ICssItem Create(Guid libraryId)
		{
			// Every library's data carries its entry, so one reader serves them all.
			return new LibraryCssItem();
		}

		private sealed class LibraryCssItem : ICssItem
		{
			public CssFactory GetLocalCssFactory()
			{
				return CssFactory.GetFactory(null);
			}

			public ICrossSection GetCrossSection(LibItemData data, CssFactory factory, IMaterialContainerConversionTable materials = null, int id = 0)
			{
				DataRec entry = data?.Data?.Values.FirstOrDefault(d => d.Type == nameof(CssMprlData));
				if (entry == null || factory == null)
				{
					return null;
				}

				CssMprlData css = data.ReadObject<CssMprlData>(entry.Id);
				DataRec materialRec = data.Data.Values.FirstOrDefault(d => d.Type == nameof(MaterialMprlData));
				IMaterial material = null;
				if (materialRec != null && materials != null)
				{
					materials.TryGetMaterial(data.ReadObject<MaterialMprlData>(materialRec.Id).Id, out material);
				}

				return factory.CreateCrossSection(css.Name, material, css.TableId);
			}
		}
	}
}
