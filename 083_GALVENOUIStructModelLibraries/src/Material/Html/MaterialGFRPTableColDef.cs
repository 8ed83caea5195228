/*
 * Builds the column layouts for the GFRP material tables: steel, concrete, reinforcement and
 * prestressing steel. Each method returns a new array of TableColumnDefinition. In each definition
 * the first argument matches a row property (for concrete, the properties of
 * MaterialGFRPConcreteTableVM), the second is the header, and the third is the converter that
 * formats the value, which is null for Name and OtherParameters. Header text for Name, UnitMass
 * and Other comes from the resources in the culture passed in. Every table except reinforcement
 * lets Name span two rows and marks OtherParameters with ColumnAsRow.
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
	/// Definition of columns of concrete table.
	/// </summary>
	public static class MaterialGFRPTableColDef
	{
		/// <summary>
		/// Get columns for a table for GFRP steel
		/// </summary>
		public static IEnumerable<TableColumnDefinition> GetMaterialSteelGFRPColDef(CultureInfo requiredCulture)
		{
			// Resource lookups take requiredCulture explicitly, so the headers do not follow the
			// thread's UI culture.
			var res = Resources.ResourceManager;
			StressConverter sConv = new StressConverter();
			CoeffConverter dConv = new CoeffConverter();
			UnitWeightConverter muConv = new UnitWeightConverter();

			// Steel columns: the fy, fu and E headers are plain text, and all three values are
			// formatted with the stress converter, E included.
			var tableDef = new[]
			{
				new TableColumnDefinition("Name", res.GetString("Name", requiredCulture), null)
				{
					// RowSpanCount 2 pairs with the OtherParameters column below, which is flagged
					// ColumnAsRow with ColumnAsRowBegin 2.
					HorizontalAlignment = HorizontalAlignment.Left,
					RowSpanCount = 2
				},
				new TableColumnDefinition("Fy", "fy", sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("Fu", "fu", sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("E", "E", sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("Poisson", "ν", dConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("UnitMass", res.GetString("UnitMass", requiredCulture), muConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("OtherParameters", res.GetString("Other", requiredCulture), null)
				{
					ColumnAsRow = true,
					ColumnAsRowBegin = 2
				}
			};

			return tableDef;
		}

		/// <summary>
		/// Get columns for a table for GFRP concrete
		/// </summary>
		public static IEnumerable<TableColumnDefinition> GetMaterialConcreteGFRPColDef(CultureInfo requiredCulture)
		{
			var res = Resources.ResourceManager;
			StressConverter sConv = new StressConverter();
			CoeffConverter dConv = new CoeffConverter();
			UnitWeightConverter muConv = new UnitWeightConverter();

			// Concrete columns read Fck, Fcm, Fctm, E, Poisson, UnitMass and OtherParameters.
			// WriteSubscriptValue builds the strength headers from a base letter and a subscript,
			// for example f and ck.
			var tableDef = new[]
			{
				new TableColumnDefinition("Name", res.GetString("Name", requiredCulture), null)
				{
					HorizontalAlignment = HorizontalAlignment.Left,
					RowSpanCount = 2
				},
				new TableColumnDefinition("Fck", ProtocolHelpersCs.WriteSubscriptValue("f", "ck"), sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("Fcm", ProtocolHelpersCs.WriteSubscriptValue("f", "cm"), sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("Fctm", ProtocolHelpersCs.WriteSubscriptValue("f", "ctm"), sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("E", "E", sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("Poisson", "ν", dConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("UnitMass", res.GetString("UnitMass", requiredCulture), muConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("OtherParameters", res.GetString("Other", requiredCulture), null)
				{
					ColumnAsRow = true,
					ColumnAsRowBegin = 2
				}
			};

			return tableDef;
		}

		/// <summary>
		/// Get columns for a table for GFRP reinforcement
		/// </summary>
		public static IEnumerable<TableColumnDefinition> GetMaterialReinfGFRPColDef(CultureInfo requiredCulture)
		{
			var res = Resources.ResourceManager;
			StressConverter sConv = new StressConverter();
			StrainConverter eConv = new StrainConverter();
			CoeffConverter dConv = new CoeffConverter();
			UnitWeightConverter muConv = new UnitWeightConverter();

			// Reinforcement columns match the Name, FFk0, FFk, EpsUls, E and UnitMass properties
			// of MaterialGFRPReinfTableVM. EpsUls is formatted with the strain converter, and the
			// other numbers with the stress or unit weight converter.
			var tableDef = new[]
			{
				new TableColumnDefinition("Name", res.GetString("Name", requiredCulture), null)
				{
					// There is no RowSpanCount here, since this table has no ColumnAsRow column
					// for Name to span alongside.
					HorizontalAlignment = HorizontalAlignment.Left,
				},
				new TableColumnDefinition("FFk0", ProtocolHelpersCs.WriteSubscriptValue("f", "fk0"), sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("FFk", ProtocolHelpersCs.WriteSubscriptValue("f", "fk"), sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("EpsUls", ProtocolHelpersCs.WriteSubscriptValue("ε", "f,ULS"), eConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("E", "E", sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				},
				new TableColumnDefinition("UnitMass", res.GetString("UnitMass", requiredCulture), muConv)
				{
					HorizontalAlignment = HorizontalAlignment.Right
				}
			};

			return tableDef;
		}

		/// <summary>
		/// Get columns for a table for GFRP prestressing steel
		/// </summary>
		public static IEnumerable<TableColumnDefinition> GetMaterialPrestressSteelGFRPColDef(CultureInfo requiredCulture)
		{
			var res = Resources.ResourceManager;
			StressConverter sConv = new StressConverter();
			CoeffConverter dConv = new CoeffConverter();
			UnitWeightConverter muConv = new UnitWeightConverter();

			// Prestressing columns center every cell, where the other tables right-align their
			// numbers. The fpk and fp01k headers are plain text, and their values use the stress
			// converter.
			var tableDef = new[]
			{
				new TableColumnDefinition("Name", res.GetString("Name", requiredCulture), null)
				{
					HorizontalAlignment = HorizontalAlignment.Left,
					RowSpanCount = 2
				},
				new TableColumnDefinition("Fpk", "fpk", sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Center
				},
				new TableColumnDefinition("Fp01k", "fp01k", sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Center
				},
				new TableColumnDefinition("E", "E", sConv)
				{
					HorizontalAlignment = HorizontalAlignment.Center
				},
				new TableColumnDefinition("UnitMass", res.GetString("UnitMass", requiredCulture), muConv)
				{
					HorizontalAlignment = HorizontalAlignment.Center
				},
				new TableColumnDefinition("OtherParameters", res.GetString("Other", requiredCulture), null)
				{
					ColumnAsRow = true,
					ColumnAsRowBegin = 2
				}
			};

			// Each call builds a fresh array and fresh converters, so separate tables never share
			// column objects.
			return tableDef;
		}
	}
}
