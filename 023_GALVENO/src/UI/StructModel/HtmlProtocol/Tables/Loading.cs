/*
 * Writes three HTML chapters of the protocol: load combinations, load groups and result classes.
 * Each method returns a HelperResult wrapping a delegate, so the ProtocolModel is read and the
 * HTML written only when that result is rendered, not when the method is called. Every chapter is
 * a div with class "chapter" holding a header from WriteChapterHeader1 and a div with class
 * "expanded". That inner div's id is the chapter's expName with "1" appended, and the same expName
 * is passed to the header, so changing expName changes both.
 */
using System.Resources;
using System.Text;

using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.Services.Common;
using GALVENO.StructModel.Loading;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.StructModel.Structure;
using PrideZa.ReportTools.Helpers;
using SyneLin.WsExpert.Loading;

namespace GALVENO.UI.StructModel.HtmlProtocol.Tables
{
	public class Loading
	{
		public static PrideZa.ReportTools.Helpers.HelperResult WriteCombinationListDataTable(ProtocolModel model)
		{
			// The lambda captures the model, and its title and table lookups run inside it when
			// the writer is supplied.
			return new PrideZa.ReportTools.Helpers.HelperResult((writer) =>
			{
				string title = Properties.Resources.ResourceManager.GetString("Combinations",
					model.RequiredCulture);
				const string expName = "ExCombination";
				var comsTable = model.GetCombination(false);

				writer.Write("\t<div class=\"");
				writer.Write("chapter");
				writer.Write("\">\r\n\t\t");
				writer.Write(ProtocolHelpersCs.WriteChapterHeader1(title, expName));
				writer.Write("\r\n\r\n\t\t<div class=\"expanded\" id=\"");
				writer.Write(expName);
				// Completes the id, giving "ExCombination1" for this chapter.
				writer.Write("1\">\r\n\t\t\t");
				writer.Write("\r\n\t\t\t");
				// The combination table is produced as HTML by the model itself, not by
				// WriteSimpleTable.
				writer.Write(model.AddCombiInput(comsTable, model.RequiredCulture));
				writer.Write("\r\n\t\t</div>\r\n\t</div>\r\n");
			});
		}

		public static PrideZa.ReportTools.Helpers.HelperResult WriteLoadGroupListDataTable(ProtocolModel model)
		{
			return new PrideZa.ReportTools.Helpers.HelperResult((writer) =>
			{
				string title = Properties.Resources.ResourceManager.GetString("LoadGroupH", model.RequiredCulture);
				const string expName = "ExLoadGroup";


				// Permanent and variable load groups have separate column definitions and are
				// written as two tables, separated by a <br />.
				var perTableColDef = CombiLGTableColDef.LoadGroupPermanentTableColDef(model.RequiredCulture);
				var perLGTable = model.GetLoadGroup(GALVENO.StructModel.Loading.LoadGroupType.Permanent, false);

				var varTableColDef = CombiLGTableColDef.LoadGroupVariableTableColDef(model.RequiredCulture);
				var varLGTable = model.GetLoadGroup(GALVENO.StructModel.Loading.LoadGroupType.Variable, false);

				writer.Write("\t<div class=\"");
				writer.Write("chapter");
				writer.Write("\">\r\n\t\t");
				writer.Write(ProtocolHelpersCs.WriteChapterHeader1(title,
							expName));
				writer.Write("\r\n\t\t<div class=\"expanded\" id=\"");
				writer.Write(expName);
				writer.Write("1\">\r\n\t\t\t");
				writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(perLGTable, perTableColDef),
							model.RequiredCulture));
				writer.Write("\r\n\t\t\t<br />\r\n\t\t\t");
				writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(varLGTable, varTableColDef),
							model.RequiredCulture));
				writer.Write("\r\n\t\t</div>\r\n\t</div>\r\n");
			});
		}

		public static PrideZa.ReportTools.Helpers.HelperResult WriteResultClassListDataTable(ProtocolModel model)
		{
			return new PrideZa.ReportTools.Helpers.HelperResult((writer) =>
			{
				ResourceManager rm = Properties.Resources.ResourceManager;
				string title = rm.GetString("ResultClassH", model.RequiredCulture);
				const string expName = "ExResultClass";

				var colDef = CombiLGTableColDef.ResultClassTableColDef(model.RequiredCulture);
				var resultClass = model.GetResultClass(false);

				writer.Write("\t<div class=\"");
				writer.Write("chapter");
				writer.Write("\">\r\n\t\t");
				writer.Write(ProtocolHelpersCs.WriteChapterHeader1(title, expName));
				writer.Write("\r\n\t\t<div class=\"expanded\" id=\"");
				writer.Write(expName);
				writer.Write("1\">\r\n");

				// One h2 heading and one table per result class. Every class uses the same colDef.
				foreach (var rc in resultClass)
				{
					string group = string.Empty;
					// Ultimate and ULS share the ultimate-limit-state label, and SLSRef and
					// SLSChar share the SLSChar label. Any other type leaves group empty, which
					// writes an empty h2 followed by the table.
					switch (rc.TypeResultClass)
					{
						case TypeResultsClass.Ultimate:
							group = rm.GetString("Ultimatelimitstate", model.RequiredCulture) + " : " + rc.Name;
							break;
						case TypeResultsClass.Serviceability:
							group = rm.GetString("Serviceabilitylimitstate", model.RequiredCulture) + " : " + rc.Name;
							break;
						case TypeResultsClass.ULS:
							group = rm.GetString("Ultimatelimitstate", model.RequiredCulture) + " : " + rc.Name;
							break;
						case TypeResultsClass.SLSFreq:
							group = rm.GetString("SLSFreq", model.RequiredCulture) + " : " + rc.Name;
							break;
						case TypeResultsClass.SLSQuaziP:
							group = rm.GetString("SLSQuaziP", model.RequiredCulture) + " : " + rc.Name;
							break;
						case TypeResultsClass.SLSRef:
						case TypeResultsClass.SLSChar:
							group = rm.GetString("SLSChar", model.RequiredCulture) + " : " + rc.Name;
							break;
					}

					writer.Write("\t\t\t\t\t<h2>");
					writer.Write(group);
					writer.Write("</h2>\r\n");
					writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(rc.Items, colDef),
					  model.RequiredCulture));
				}
				// Closes the "expanded" div and then the chapter div.
				writer.Write("\t\t</div>\r\n\t</div>\r\n");
			});
		}
	}
}
