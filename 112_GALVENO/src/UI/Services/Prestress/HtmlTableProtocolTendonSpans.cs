/*
 * Builds a protocol table with one row per tendon span. Table returns null when the span list is
 * null or empty. Otherwise it defines six columns (index, begin, end, length, type and result) and
 * passes the spans as rows. Begin, End and Length share GLConverter for display.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableProtocolTendonSpans : HtmlTable
	{
		/// <summary>
		/// May be null; Table checks for that before using it.
		/// </summary>
		private IList<OneSpanData> spans;

		public HtmlTableProtocolTendonSpans(ResourceDictionary resources, IList<OneSpanData> spans) : base(resources)
		{
			this.spans = spans;
		}

		public override SimpleTable Table()
		{
			if (spans == null || !spans.Any())
			{
				return null;
			}
			TableColumnDefinition tableColumnDefinition = new TableColumnDefinition("Index", Resources.DictionaryTendonDesigner_Index, null, null, "");
			// These two headers come from the ResourceDictionary passed to the base class rather
			// than from the translation resources. The as cast yields null when the entry is not a
			// string.
			TableColumnDefinition tableColumnDefinition2 = new TableColumnDefinition("Begin", resources["Begin"] as string, new GLConverter(), "", true);
			TableColumnDefinition tableColumnDefinition3 = new TableColumnDefinition("End", resources["End"] as string, new GLConverter(), "", true);
			TableColumnDefinition tableColumnDefinition4 = new TableColumnDefinition("Length", Resources.DictionaryTendonDesigner_Length, new GLConverter(), "", true);
			TableColumnDefinition tableColumnDefinition5 = new TableColumnDefinition("Type", Resources.DictionaryTendonDesigner_Type, null, null, "");
			TableColumnDefinition tableColumnDefinition6 = new TableColumnDefinition("Result", Resources.DictionaryTendonDesigner_Valid, null, null, "");
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
			{
				tableColumnDefinition,
				tableColumnDefinition2,
				tableColumnDefinition3,
				tableColumnDefinition4,
				tableColumnDefinition5,
				tableColumnDefinition6
			};
			// Copying into a List<object> hands SimpleTable an untyped row list; the count check
			// that follows repeats the earlier guard.
			List<object> list = new List<object>();
			list.AddRange(spans);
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
