/*
 * Builds the one-row protocol table for a pretensioned tendon. Table defines eight columns over
 * the tendon model given to the constructor. Each column names a property of that object and gives
 * a translated header and an optional display converter. The result is a SimpleTable with
 * alternating row backgrounds.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Prestress;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Services.Prestress.Presenters;
using System.Collections.Generic;
using System.Windows;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableProtocolPretensionedTendonBasic : HtmlTable
	{
		/// <summary>
		/// Typed as object, so nothing checks at compile time that it has the properties the column
		/// definitions name.
		/// </summary>
		private object tendonModel;

		public HtmlTableProtocolPretensionedTendonBasic(object tendonModel, ResourceDictionary resources) : base(resources)
		{
			this.tendonModel = tendonModel;
		}

		public override SimpleTable Table()
		{
			// Each definition takes a property path on the row object, a header text and a
			// converter. The material and diameter columns pass two extra arguments, which select
			// a longer constructor overload.
			TableColumnDefinition tableColumnDefinition = new TableColumnDefinition("Material", Resources.DictionaryTendonDesigner_Material, new MaterialNameConverter(), null, null);
			TableColumnDefinition tableColumnDefinition2 = new TableColumnDefinition("NumberOfStrand", Resources.DictionaryTendonDesigner_NumStrand, null);
			TableColumnDefinition tableColumnDefinition3 = new TableColumnDefinition("LoadCaseName", Resources.DictionaryTendonDesigner_LoadCase, null);
			TableColumnDefinition tableColumnDefinition4 = new TableColumnDefinition("Area", Resources.DictionaryTendonDesigner_Area, new PLLConverter());
			// The diameter header is the literal symbol Ø rather than a translated string.
			TableColumnDefinition tableColumnDefinition5 = new TableColumnDefinition("DiameterFromMaterial", "Ø", new TendonDiameterConverter(), null, true);
			TableColumnDefinition tableColumnDefinition6 = new TableColumnDefinition("InitialStress", Resources.DictionaryTendonDesigner_InitStress, new StressConverter());
			TableColumnDefinition tableColumnDefinition7 = new TableColumnDefinition("LimitTendonStress", Resources.DictionaryTendonDesigner_LimitStress, new StressConverter());
			// The result column shows the check status through CheckSmileImageConverter rather
			// than as a plain value.
			TableColumnDefinition tableColumnDefinition8 = new TableColumnDefinition("Result", Resources.DictionaryTendonDesigner_ResultStatus, new CheckSmileImageConverter());
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
			{
				tableColumnDefinition,
				tableColumnDefinition2,
				tableColumnDefinition3,
				tableColumnDefinition4,
				tableColumnDefinition5,
				tableColumnDefinition6,
				tableColumnDefinition7,
				tableColumnDefinition8
			};
			// The list always holds exactly one element, the model from the constructor, so the
			// table has one row.
			List<object> list = new List<object> { tendonModel };
			if (list.Count == 0)
			{
				return null;
			}
			return new SimpleTable(list, columnDefinitions)
			{
				UseAlternatingRowBackground = true
			};
		}
	}
}
