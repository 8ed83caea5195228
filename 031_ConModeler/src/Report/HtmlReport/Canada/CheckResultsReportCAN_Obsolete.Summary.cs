/*
 * Builds the column layouts for two result tables in the Canadian check report and writes the
 * summary chapter into the HTML being assembled. AddResTableSummary appends a level-3 chapter
 * header, then a simple table of the model's summary rows laid out by the summary column
 * definitions. The model's RequiredCulture sets the header and table language. The base plate
 * shear layout defines name, load, V, Vr, unity check and status columns.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Tasks._03_Tables;
using ConModeler.Properties;
using SyneLin.Controls.PrintingTools;
using SyneLin.Controls.Tools;
using SyneLin.WsBase.Converters;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace ConModeler.Report.HtmlReport.Canada
{
	partial class CheckResultsReportCAN_Obsolete : ICodeDependentReport
	{
		private static IEnumerable<TableColumnDefinition> GetBasePlateShearTableColDef(System.Globalization.CultureInfo cultureInfo)
		{
			var resources = Resources.ResourceManager;

			var forceConvert = new ForceConverter();
			var sc = new SpecialCharactersConverter();
			var checkConv = new CheckStatusConverter();
			var checkV = new CheckValueConverter();

			// Each definition pairs a row property name with a header and a converter for its
			// cells; the V and Vr headers are built as subscripted symbols, and "Ut" is a fixed
			// header, not a resource string.
			TableColumnDefinition[] list = new TableColumnDefinition[]
				{
					new TableColumnDefinition("Name", resources.GetString("Name", cultureInfo), sc),
					new TableColumnDefinition("LoadCase", resources.GetString("Loads", cultureInfo), sc),
					new TableColumnDefinition("V", ProtocolHelpersCs.WriteSubscriptValue("V", ""), forceConvert),
					new TableColumnDefinition("Vr", ProtocolHelpersCs.WriteSubscriptValue("V", "r"),forceConvert),
					new TableColumnDefinition("UnityCheck", "Ut", checkV),
					new TableColumnDefinition("CheckStatus", resources.GetString("Status",cultureInfo), checkConv),
				};

			return list;
		}

		private static void AddResTableSummary(StringBuilder sb, ConnItemReportModel model)
		{
			var resManager = Resources.ResourceManager;
			// A new GUID gives each summary chapter its own anchor id, so repeated summaries in
			// one report keep distinct ids.
			var resTableId = "ResTable_CB_" + Guid.NewGuid().ToString();
			// summary of the results
			var text = resManager.GetString("Summary", model.RequiredCulture);
			sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, text, resTableId, false, false, model.RequiredCulture));

			// Rows with alternating background come from model.Summary, formatted with the same
			// culture as the header.
			var htmlData = ProtocolHelpersCs.WriteSimpleTable(
				new SimpleTable(model.Summary, GetSummaryResultsTableColDef(model.RequiredCulture)) { UseAlternatingRowBackground = true },
				model.RequiredCulture).ToHtmlString();

			sb.Append(htmlData);
		}

		private static IEnumerable<TableColumnDefinition> GetSummaryResultsTableColDef(System.Globalization.CultureInfo cultureInfo)
		{
			var resources = Resources.ResourceManager;
			var sc = new SpecialCharactersConverter();

			TableColumnDefinition[] list = new TableColumnDefinition[]
				{
					new TableColumnDefinition("Name", resources.GetString("Name", cultureInfo), sc),
					new TableColumnDefinition("UnityCheckMessage", resources.GetString("Value",cultureInfo),sc),
					new TableColumnDefinition("CheckStatus", resources.GetString("CheckStatus",cultureInfo), null),
				};

			return list;
		}
	}
}
