/*
 * Wraps the TeklaStructurePrideZa base, built with the flag true, for the plugin's library and
 * project queries. It reshapes the base's per-country cross-section and material tuples into
 * LibraryItem lists and passes project queries to the base's internal helpers unchanged. It also
 * reports the open model's folder path.
 */
#region Header

using System.Collections.Generic;
using Tekla.Structures.Catalogs;
using CPlugin = PrideZa.Plugin;
using ConM = Tekla.Structures.Model;
using OM = SyneLin.OpenModel;
using System;
using System.Linq;
using PrideZa.TeklaStructure; //TeklaStructurePrideZa
using PrideZa.Plugin;
using PrideZa.TeklaLink.ExportStrategy.Interface;

//Model API
using Tekla.Structures.Catalogs; //CrossSection
using Tekla.Structures.Model;

using TSMT = Tekla.Structures.Model.UI; //Tekla.Structures.Model.UI.ModelObjectSelector
using System.Windows.Markup;
using Tekla.Structures.Model.UI;
using System.Windows;

#endregion

namespace PrideZa.TeklaLink.ExportStrategy
{
	public class TeklaStructurePrideZaDirect : TeklaStructurePrideZa
	{
        public TeklaStructurePrideZaDirect()
            :base(true)
        {
        }

        public override List<LibraryItem> GetCrossectionList(OM.CountryCode countryCode)
		{
			// Each cross-section tuple maps Item1 to Name, Item3 to Country and Item4 to Source;
			// Item2 is not copied into the item.
			return GetCrossectionListForCountry(countryCode).Select(c => new LibraryItem() {Name = c.Item1, Country = c.Item3, Source = c.Item4}).ToList();
		}

		public override List<LibraryItem> GetMaterialList(OM.CountryCode countryCode)
		{
			List<Tuple<string, string, string>> materials = GetMaterialListForCountry(countryCode);
			// Material tuples have three parts and map in order: Item1 to Name, Item2 to Country,
			// Item3 to Source.
			return materials.Select(c =>  new LibraryItem() { Name = c.Item1, Country = c.Item2, Source = c.Item3 }).ToList();
		}

		public override List<CrossSectionProjectItem> GetCrossectionsInProject()
		{
			return GetCrossectionInProjectInternal();
		}

		public override List<ProjectItem> GetMaterialsInProject()
		{
			return GetMaterialsInProjectInternal();
		}

		public override string GetProjetPath()
		{
			// Any exception, such as no model being reachable, gives an empty string instead, so
			// callers must accept an empty path.
			try
			{
				ConM.Model m = new ConM.Model();
				ModelInfo mi = m.GetInfo();
				// Joins the model folder and model name, for example folder C:\M and name Bridge
				// give C:\M\Bridge.
				return System.IO.Path.Combine(mi.ModelPath, mi.ModelName);

			}
			catch
			{
				return string.Empty;
			}
		}
    }
}
