/*
 * Registers the columns of the AISC weld check table. The constructor fixes the output type to
 * Weld and passes the other arguments to SpecialReportBuilder. The facade sets subcode through
 * IAmericanSubcode, and RegisterColumns uses it to label the resistance column and pick that
 * column's legend entry. Every other column is the same for all subcodes.
 */
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.WsLibCssService;
using CI.UserInterface;
using SyneLin.WsLibCssService;

/// \ingroup ConModelerReportToHtmlLibrary.ReportBuilders
namespace ConModeler.Report.HtmlReport.AISC
{
	/// <summary>
	/// Extends base class with Weld specific content.
	/// </summary>
	public class WeldReportBuilderAISC : SpecialReportBuilder, ReportBuilders.IAmericanSubcode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WeldReportBuilderAISC"/> class.
		/// </summary>
		/// <param name="results">Checks of Welds.</param>
		/// <param name="report">A string builder to add checks to.</param>
		/// <param name="model">A data model of related data.</param>
		/// <param name="explanationTable">Explanationall symbols in report</param>
		/// <param name="explanation">Whether to show explanation.</param>
		public WeldReportBuilderAISC(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
			: base(results, report, model, explanationTable, explanation, ConnOutputType.Weld)
		{
		}

		/// <summary>
		/// The AISC Subcode of the report.
		/// </summary>
		public AmericanSubcode subcode
		{
			// Read by RegisterColumns, so it has to be assigned before the columns are registered.
			get;
			set;
		}

		/// <summary>
		/// Registers columns for the report.
		/// </summary>
		public override void RegisterColumns()
		{
			repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, XmlRight), false);
			repTabMan.RegCol(new ColNameHead("Edge", TableType.MainTable), new ColValue("JoinedItemName", scc, false, XmlRight), false);
			repTabMan.RegCol(new ColNameHead("Xu", TableType.MainTable), new ColValue("MaterialName", scc, false, XmlRight), false);
			// Throat thickness and leg size are shown from preformatted string properties through
			// scc, while the two length columns use plc.
			repTabMan.RegCol(new ColValHead("T", "h", thcSign, "ThroatThicknessWeld", ExplanationTableItem.Th, TableType.MainTable), new ColValue("DesignedThicknessStr", scc, false, XmlRight), false);
			repTabMan.RegCol(new ColValHead("L", "s", thcSign, "LegSizeCaptionTT", ExplanationTableItem.Ls, TableType.MainTable), new ColValue("LegSizeStr", scc, false, XmlRight), false);
			repTabMan.RegCol(new ColValHead("L", null, thcSign, "WeldLength", ExplanationTableItem.L, TableType.MainTable), new ColValue("Length", plc, false, XmlRight), false);
			repTabMan.RegCol(new ColValHead("L", "c", thcSign, "WeldLengthElem", ExplanationTableItem.Lc, TableType.MainTable), new ColValue("LengthElem", plc, false, XmlRight), false);
			repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, XmlRight), false);
			repTabMan.RegCol(new ColValHead("F", "n", fcSign, "WeldForceElem", ExplanationTableItem.Fn, TableType.MainTable), new ColValue("Fn", fc, true, XmlRight), false);
			// The header is built by GetSubcodeResistanceString from R with subscript n. AISC_16
			// selects the LRFD legend entry, any other subcode selects the ASD one, and the cell
			// shows the Rnd value.
			repTabMan.RegCol(
				new ColValHead(
					ConnReportHelper.GetSubcodeResistanceString(GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("R", "n"), subcode, false),
					null,
					fcSign,
					"WeldResistanceAISC",
					subcode == AmericanSubcode.AISC_16 ? ExplanationTableItem.Weld_RnLRFD : ExplanationTableItem.Weld_RnASD,
					TableType.MainTable),
				new ColValue("Rnd", fc, false, XmlRight), false);
			repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheckStress", chc, true, XmlRight), false);
			// Only Detailing goes through RegBaseCol, where it is tied to isDetailing; every other
			// column passes false as its last argument.
			repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable), new ColValue("Detailing", bYNc, false, XmlRight), isDetailing);
			repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, XmlRight), false);
		}
	}
}
