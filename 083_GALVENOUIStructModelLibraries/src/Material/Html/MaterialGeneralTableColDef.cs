/*
 * Defines the three columns, Name, Poisson and UnitMass, that the general and timber material
 * tables share, with header text from the resources in the given culture.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Libraries.Properties;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	/// <summary>
	/// Defintion of columns for material general table.
	/// </summary>
	internal static class MaterialGeneralTableColDef
	{
		/// <summary>
		/// Get columns for a table for material general
		/// </summary>
		internal static IEnumerable<TableColumnDefinition> GetMaterialGeneralColDef(CultureInfo requiredCulture)
		{
			var res = Resources.ResourceManager;
			StressConverter sConv = new StressConverter();
			CoeffConverter dConv = new CoeffConverter();
			// Unit mass here uses the mass converter, while the GFRP tables use the unit weight
			// converter for the same property name.
			MassConverter mConv = new MassConverter();

			var tableDef = new[]
			{
				new TableColumnDefinition("Name", res.GetString("Name", requiredCulture), null)
				{
					// Each column has a fixed GridLength width: 30 for Name and Poisson, and 45
					// for UnitMass.
					Width = new GridLength(30),
					HorizontalAlignment = HorizontalAlignment.Left
				},
				new TableColumnDefinition("Poisson", "ν", dConv)
				{
					Width = new GridLength(30),
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("UnitMass", res.GetString("UnitMass", requiredCulture), mConv)
				{
					Width = new GridLength(45),
					HorizontalAlignment = HorizontalAlignment.Right
				}
			};

			return tableDef;
		}

	}
}
