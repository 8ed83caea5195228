/*
 * Renders materials as HTML tables for a report. WriteMaterialsChapter wraps WriteMaterials in a
 * chapter div with a header and an expandable div. WriteMaterials asks MaterialViewHelper for each
 * material's property items and writes one table per material, laid out horizontally or
 * vertically. Each cell value is formatted through the item's converter, if it has one.
 */
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using System;
using CI.Common.UnitConverters;
using Microsoft.AspNetCore.Html;
using System.Windows;
using System.Globalization;
using GALVENO.UI.StructModel.Libraries.Properties;
using System.Collections.Generic;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Controls;
using PrideZa.ReportTools;
using PrideZa.ReportTools.Helpers;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	public static class MaterialView
	{
		/// <summary>
		/// The inner div id is the given id with "1" appended, so "Mat" becomes "Mat1". The chapter
		/// always uses the vertical layout.
		/// </summary>
		public static HelperResult WriteMaterialsChapter(IEnumerable<IMaterial> materials, string id, CultureInfo culture)
		{
			return new HelperResult((writer) =>
			{
				var resourceManager = Resources.ResourceManager;
				writer.Write("\t<div class=\"chapter\">\r\n\t");
				writer.Write(ProtocolHelpers.WriteChapterHeader1(resourceManager.GetString("Materials", culture), id, true, true, culture));
				writer.Write("\r\n\t<div class=\"expanded\" id=\"");
				writer.Write(id);
				writer.Write("1\">\r\n\t");
				writer.Write(WriteMaterials(materials, culture, Orientation.Vertical));
				writer.Write("\r\n\t</div>\r\n\t</div>\r\n");
			});
		}

		/// <summary>
		/// Writes one table per material in enumeration order; an empty sequence writes nothing.
		/// </summary>
		public static HelperResult WriteMaterials(IEnumerable<IMaterial> materials, CultureInfo culture, Orientation orientation)
		{
			return new HelperResult((writer) =>
			{
				foreach (var material in materials)
				{
					var props = MaterialViewHelper.BuildProperties(material);
					// Horizontal puts all symbols in one header row and all values in one body
					// row; vertical writes one Symbol/Value row per property.
					if (orientation == Orientation.Horizontal)
					{
						writer.Write("\t\t\t<table>\r\n\t\t\t<thead><tr>");
						// The material name is HTML-encoded and sits directly inside
						// a row without a cell element.
						writer.Write(System.Net.WebUtility.HtmlEncode(material.Name));
						writer.Write("</tr><tr>\r\n");
						foreach (var item in props)
						{
							writer.Write("\t\t\t\t<th title=\"");
							writer.Write(item.Description);
							writer.Write("\">");
							writer.Write(item.Symbol);
							writer.Write("</th>\r\n");
						}
						writer.Write("\t\t\t</tr></thead>\r\n\t\t\t<tbody><tr>\r\n");
						// The list is enumerated a second time, in the same order, so each value
						// lines up under its symbol.
						foreach (var item in props)
						{
							writer.Write("\t\t\t\t<td>");
							writer.Write(MaterialViewHelper.GetValue(item, culture));
							writer.Write("</td>\r\n");
						}
						writer.Write("\t\t\t</tr></tbody>\r\n\t\t\t</table>\r\n");
					}
					else
					{
						writer.Write("\t\t\t<table>\r\n\t\t\t<thead><tr>");
						writer.Write(System.Net.WebUtility.HtmlEncode(material.Name));
						// The column headings are fixed English text, not resource strings, so
						// they ignore the culture.
						writer.Write("</tr><tr><th>Symbol</th><th>Value</th></tr></thead>\r\n\t\t\t<tbody>\r\n");
						foreach (var item in props)
						{
							writer.Write("\t\t\t\t<tr><td title=\"");
							writer.Write(item.Description);
							writer.Write("\">");
							writer.Write(item.Symbol);
							writer.Write("</td>\r\n\t\t\t\t<td>");
							writer.Write(MaterialViewHelper.GetValue(item, culture));
							writer.Write("</td></tr>\r\n");
						}
						writer.Write("\t\t\t</tbody>\r\n\t\t\t</table>\r\n");
					}
				}
			});
		}
	}

	internal static class MaterialViewHelper
	{
		/// <summary>
		/// Passes "default" as the converter parameter; items without a converter return the raw
		/// value, and a null result becomes an empty string.
		/// </summary>
		internal static object GetValue(MaterialItem item, CultureInfo culture)
		{
			object value;
			if (item.Converter != null)
			{
				value = item.Converter.Convert(item.Value, typeof(string), "default", culture);
			}
			else
			{
				value = item.Value;
			}
			return value ?? string.Empty;
		}

		/// <summary>
		/// One row or column of a material table: raw value, HTML symbol, HTML description used as
		/// the title attribute, and an optional converter.
		/// </summary>
		internal class MaterialItem
		{
			public object Value { get; set; }
			public IHtmlContent Symbol { get; set; }
			public IHtmlContent Description { get; set; }
			public IValueConverter Converter { get; set; }
		}

		/// <summary>
		/// The type checks run in this order, and every branch ends in
		/// GetGeneralMaterialProperties. Each material therefore yields the same four items: m, E,
		/// ν and G.
		/// </summary>
		internal static IEnumerable<MaterialItem> BuildProperties(GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			if (material is IMatConcrete)
				return GetConcreteProperties(material);
			if (material is IMatReinforcement)
				return GetReinforcementProperties(material);
			if (material is IMatSteel)
				return GetSteelProperties(material);
			if (material is IMatPrestressSteel)
				return GetPrestressSteelProperties(material);
			
			return GetGeneralMaterialProperties(material);
		}

		private static IEnumerable<MaterialItem> GetGeneralMaterialProperties(GALVENO.StructModel.Libraries.Material.IMaterial mat)
		{
            // One StressConverter instance formats both E and G, and unit mass uses a
            // UnitWeightConverter. Poisson's ratio has no converter, so GetValue returns it
            // unchanged. All descriptions are null.
            var koefConv = new StressConverter();
            return new List<MaterialItem>()
			{
				new MaterialItem
				{
					Value = mat.UnitMass,
					Symbol = new HtmlString("m"),
					Description = null,
					Converter = new UnitWeightConverter()
				},
				new MaterialItem
				{
					Value = mat.E,
					Symbol = new HtmlString("E"),
					Description = null,
					Converter = koefConv
				},
				new MaterialItem
				{
					Value = mat.Poisson,
					Symbol = new HtmlString("ν"),
					Description = null
				},
				new MaterialItem
				{
					Value = mat.G,
					Symbol = new HtmlString("G"),
					Description = null,
					Converter = koefConv
				},
			};
		}

		/// <summary>
		/// Both branches return the same general list.
		/// </summary>
		private static IEnumerable<MaterialItem> GetConcreteProperties(IMaterial material)
		{
			if (material is IMatConcreteECEN)
			{
				return GetGeneralMaterialProperties(material);
			}

			return GetGeneralMaterialProperties(material);
		}

		private static IEnumerable<MaterialItem> GetReinforcementProperties(IMaterial material)
		{
			return GetGeneralMaterialProperties(material);
		}

		private static IEnumerable<MaterialItem> GetSteelProperties(IMaterial material)
		{
			return GetGeneralMaterialProperties(material);
		}

		private static IEnumerable<MaterialItem> GetPrestressSteelProperties(IMaterial material)
		{
			return GetGeneralMaterialProperties(material);
		}

	}
}
