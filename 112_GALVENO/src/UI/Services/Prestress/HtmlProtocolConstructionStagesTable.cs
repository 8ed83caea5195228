/*
 * Turns a list of construction stages into a table with five columns: name, time, load cases,
 * combinations and description. Each column is bound to an IConstructionStage member through
 * nameof, so renaming one of those properties keeps the binding in step at compile time. Only the
 * time column has a converter, TimeConverter.
 */
using SyneLin.StructModel.Libraries.ConstructionStage;
using System.Collections.Generic;
using System.Windows;
using PrideZa.Translation;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Common;
using CI.Common.UnitConverters;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlProtocolConstructionStagesTable : GALVENO.UI.Common.HtmlProtocol.HtmlTable
	{
		/// <summary>
		/// Set once by the constructor. It must not be null when Table runs, because Table reads
		/// its Count.
		/// </summary>
		System.Collections.Generic.IList<IConstructionStage> actResult = null;

		public HtmlProtocolConstructionStagesTable(System.Collections.Generic.IList<IConstructionStage> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override GALVENO.UI.Common.HtmlProtocol.SimpleTable Table()
		{
			// Headers come from PrideZa.Translation.Resources, not from the dictionary passed to
			// the constructor.
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition name = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition(nameof(IConstructionStage.Name), PrideZa.Translation.Resources.DictionaryTendonDesigner_Name);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition time = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition(nameof(IConstructionStage.Time), PrideZa.Translation.Resources.DictionaryTendonDesigner_Time, new TimeConverter());
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition loadCases = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition(nameof(IConstructionStage.LoadCasesText), PrideZa.Translation.Resources.DictionaryTendonDesigner_LoadCases);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition combinations = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition(nameof(IConstructionStage.CombinationsText), PrideZa.Translation.Resources.DictionaryTendonDesigner_Combinations);
			GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition description = new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition(nameof(IConstructionStage.Description), PrideZa.Translation.Resources.DictionaryTendonDesigner_Description);

			List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> headerColumnCollection = new List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition>();
			headerColumnCollection.Add(name);
			headerColumnCollection.Add(time);
			headerColumnCollection.Add(loadCases);
			headerColumnCollection.Add(combinations);
			headerColumnCollection.Add(description);

			// An empty list returns null instead of a header-only table, and the chapter then adds
			// nothing. For three stages, the three-item list itself is handed to SimpleTable
			// together with the five columns, with alternating row background turned on.
			if (actResult.Count == 0)
				return null;

			return new GALVENO.UI.Common.HtmlProtocol.SimpleTable(actResult, headerColumnCollection) { UseAlternatingRowBackground = true };
		}
	}
}
