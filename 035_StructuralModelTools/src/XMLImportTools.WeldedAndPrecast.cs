/*
 * Builds cross-sections from imported parameters for welded steel I-sections and precast
 * I-sections. Each builder first looks up the material by id in mapMaterials; if it is absent, it
 * logs with actualCssName as context and uses matFactory.NewMaterial(0) instead. It then trims
 * spaces from the type code and catalog name, and a match on either one selects a branch.
 * Dimensions are read by key, lower-case "a1".. for welded and upper-case "A1".. for precast, and
 * passed with ideCss to cssFactory.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using StructuralModelTools.XMLObjects;
using StructuralModelTools.XMLObjects.OpenModel;
using System;
using System.Collections.Generic;

namespace StructuralModelTools
{
	public partial class XMLImportTools
	{
		/// <summary>
		/// Returns null when no branch matches or when the parameter count does not fit the matched
		/// branch. String matching is case-sensitive.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateIdeaSteelWelwedCss(string cssType, string cssCatalogItem, IDictionary<string, double> paramCss, int ideCss, int ideMaterial, GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory, GALVENO.StructModel.Libraries.Material.IMaterialFactory matFactory, System.Collections.Generic.IDictionary<int, GALVENO.StructModel.Libraries.Material.IMaterial> mapMaterials)
		{
			GALVENO.StructModel.Libraries.Material.IMaterial material;
			if (!mapMaterials.TryGetValue(ideMaterial, out material))
			{
				LogMessage.SendLogMessage(new System.Guid("41a2e84c-e7ab-4a81-bb12-b893959a4066"), actualCssName);
				material = matFactory.NewMaterial(0);
			}
			// Only spaces are trimmed, so a tab or other whitespace around a code makes every
			// comparison fail.
			cssType = cssType.Trim(new char[] { ' ' });
			cssCatalogItem = cssCatalogItem.Trim(new char[] { ' ' });
			if ((((cssType == "IWe") || cssCatalogItem == "IWeldedSymmetric")) && ((paramCss.Count == 5 || paramCss.Count == 6)))
			{
				double tw, th, b, bh, tf;
				bh = paramCss["a3"];
				b = paramCss["a2"];
				tf = paramCss["a4"];
				tw = paramCss["a1"];
				th = paramCss["a6"];
				// Web thickness and width are passed as text after scaling by 1000, while the
				// other dimensions stay numeric; a value of 0.5 becomes "500".
				return cssFactory.NewISectionWelded(material, tf, string.Format("{0}", tw * 1000), th, string.Format("{0}", b * 1000), ideCss);
			}
			if ((cssType == "IWne" || cssCatalogItem == "IWeldedNonSymmetric") && (paramCss.Count == 7 || paramCss.Count == 8))
			{
				double tw, th, b1, tf1, tf2, th2;
				double h = paramCss["a3"];
				b1 = paramCss["a2"];
				tf1 = paramCss["a4"];
				tw = paramCss["a1"];
				tf2 = paramCss["a5"];
				th2 = paramCss["a7"];
				th = paramCss["a6"];
				return cssFactory.NewISectionWeldedNonSym(material, tf1, string.Format("{0}", tw * 1000), tf2, string.Format("{0}", th2 * 1000), th, string.Format("{0}", b1 * 1000), ideCss);
			}
			// Only exactly four parameters are accepted here; any other count falls through to the
			// null result.
			if ((cssType == "Iln" || cssCatalogItem == "IWN"))
			{
				if (paramCss.Count == 4)
				{
					double tw, h, bu, th, tfd;
					h = paramCss["a3"];
					bu = paramCss["a2"];
					th = paramCss["a4"];
					tw = paramCss["a1"];
					// The fourth dimension is derived as height minus web thickness, e.g. h 0.4
					// and tw 0.01 give 0.39. It is then passed to the six-argument overload.
					tfd = h - tw;

					return cssFactory.NewISectionWeldedNonSym(material, th, string.Format("{0}", tw * 1000), tfd, string.Format("{0}", bu * 1000), ideCss);
				}

			}
			return null;

		}


		/// <summary>
		/// Produces a fixed 0.2 by 0.2 rectangle with the resolved material, used as the fallback
		/// for unrecognised precast codes.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateDefaultCrossSection(int ideCss, int ideMaterial, GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory, GALVENO.StructModel.Libraries.Material.IMaterialFactory matFactory, System.Collections.Generic.IDictionary<int, GALVENO.StructModel.Libraries.Material.IMaterial> mapMaterials)
		{
			GALVENO.StructModel.Libraries.Material.IMaterial material;
			if (!mapMaterials.TryGetValue(ideMaterial, out material))
			{
				LogMessage.SendLogMessage(new System.Guid("a04d1e16-1edb-45af-b4b8-32619c3c1bea"), actualCssName);
				material = matFactory.NewMaterial(0);
			}
			return cssFactory.NewRectangle(0.2, 0.2, material, ideCss);
		}

		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateIdeaCssPrecast(string cssType, string cssCatalogItem, IDictionary<string, double> paramCss, int ideCss, int ideMaterial, GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory, GALVENO.StructModel.Libraries.Material.IMaterialFactory matFactory, System.Collections.Generic.IDictionary<int, GALVENO.StructModel.Libraries.Material.IMaterial> mapMaterials)
		{
			GALVENO.StructModel.Libraries.Material.IMaterial material;
			if (!mapMaterials.TryGetValue(ideMaterial, out material))
			{
				LogMessage.SendLogMessage(new System.Guid("a04d1e16-1edb-45af-b4b8-32619c3c1bea"), actualCssName);
				material = matFactory.NewMaterial(0);
			}
			cssType = cssType.Trim(new char[] { ' ' });
			cssCatalogItem = cssCatalogItem.Trim(new char[] { ' ' });
			// Recognised precast codes other than IStandard return null without logging, unlike
			// unknown codes, which get a logged default rectangle.
			if (cssType == "Ine" || cssCatalogItem == "INarrow")
			{
				return null;
			}
			if (cssType == "Ie" || cssCatalogItem == "IStandard")
			{
				double h, bf, tw, tfu, tfd, n, hu, hd;
				bf = paramCss["A2"];
				// A3 contributes to the total height and is also used as the web thickness.
				h = paramCss["A3"] + paramCss["A4"];
				tw = paramCss["A3"];
				tfd = paramCss["A1"];
				tfu = paramCss["A5"];
				// For example, A5 0.1 and A6 0.3 give n = 0.1; hu uses bf, so bf 0.5 with A7 0.1
				// and A8 0.05 gives hu = 0.2.
				n = (paramCss["A6"] - paramCss["A5"]) * 0.5;
				hd = (paramCss["A7"] - paramCss["A6"]) * 0.5;
				hu = bf - 2.0 * (paramCss["A7"] + paramCss["A8"]);

				// A non-positive n (below the 1e-9 tolerance) yields null instead of a section.
				if (StaticUtils.Numeric.GreaterThanOrEqual(n, 0.000000001))
				{
					return cssFactory.NewGerberISectionVar1(bf, h, tw, tfu, tfd, n, hd, hu, material, ideCss);
				}
				return null;
			}
			if (cssType == "Ieb" || cssCatalogItem == "IBeveled")
			{
				return null;
			}
			if (cssType == "Ien" || cssCatalogItem == "INormal")
			{
				return null;
			}
			if (cssType == "Itr" || cssCatalogItem == "ITrapezium")
			{
				return null;
			}
			if (cssType == "Ist" || cssCatalogItem == "ISteep")
			{
				return null;
			}
			if (cssType == "Iw" || cssCatalogItem == "IWide")
			{
				return null;
			}
			// Reached only when neither the type code nor the catalog name is recognised.
			LogMessage.SendLogMessage(new System.Guid("7cf307da-ba9b-44c4-8af0-5eadc93ebbab"), actualCssName);
			return CreateDefaultCrossSection(ideCss, ideMaterial, cssFactory, matFactory, mapMaterials);
		}
	}
}
