/*
 * Registers the table columns that report preloaded bolt checks under AISC, with resistance
 * headers and legend entries chosen by the subcode set on the builder. The constructor hands
 * everything to ConnectorReportBuilder. The facade then assigns subcode through IAmericanSubcode,
 * and RegisterColumns reads it to choose between two layouts. The ASD layout uses Rn/Ω headers and
 * _Asd legend items; the LRFD layout uses φR headers and _Lrfd legend items. Apart from those,
 * both layouts fill the main table and the design data table with the same rows.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using ConnectionMaterialModelNS;
using ConModeler.ConnectionPlugIn;
using ConnectionMaterialModelNS.ConstitutiveEquations;
using ConnectionBasicTypes;
using ConModeler.Properties;
using IdeaProjectNS;
using System.Windows.Controls;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.Converters;
using PrideZa.ConnectionBasicTypes.Check;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.Data.Bricks;
using PrideZa.ConnectionBasicTypes.Results;
using PrideZa.ConnectionCalculator.Checks.Welds;
using PrideZa.ReportTools;
using PrideZa.WsLibCssService;
using CI.ServicesCommon;
using PrideZa.SettingsStore;
using CI.UserInterface;
using SyneLin.WsLibCssService;


/// \ingroup ConModelerReportToHtmlLibrary.ReportBuilders
namespace ConModeler.Report.HtmlReport.AISC
{
	/// <summary>
	/// Adds results for preloaded bolts to the report.
	/// </summary>
	public class PreloadedBoltReportBuilderAISC : ConnectorReportBuilder, ReportBuilders.IAmericanSubcode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PreloadedBoltReportBuilderAISC"/> class.
		/// </summary>
		/// <param name="boltResults">Checks of bolts under tension.</param>
		/// <param name="report">A <see cref="T:System.Text.StringBuilder"/> instance to add the report to.</param>
		/// <param name="model">A model of the report.</param>
		/// <param name="explanationTable">Legend to table(s) in report.</param>
		/// <param name="explanation">Whether to add legend to the report.</param>
		/// <param name="boltOutputType">The output type of given bolt checks.</param>
		public PreloadedBoltReportBuilderAISC(IEnumerable<BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
			: base(boltResults, report, model, explanationTable, explanation, boltOutputType)
		{
		}

		/// <summary>
		/// The AISC Subcode of the report.
		/// </summary>
		public AmericanSubcode subcode
		{
			// This auto-property is written by the facade through IAmericanSubcode, and
			// RegisterColumns reads it, so it must be assigned first.
			get;
			set;
		}

		/// <summary>
		/// Registers columns for the report.
		/// </summary>
		public override void RegisterColumns()
		{
			// Only AISC_16_ASD and AISC_16 are handled here; for any other subcode value the
			// method registers nothing.
			if(subcode == AmericanSubcode.AISC_16_ASD)
			{
				// Main table columns are registered in display order. ShapeCaption is registered
				// with an empty value key and no converter.
				repTabMan.RegCol(new ColNameHead("ShapeCaption", TableType.MainTable), new ColValue(string.Empty, null, false, XmlRight), false);
				repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, XmlRight), false);
				// The last argument carries showBAName here. The shear force, slip resistance and
				// shear utilization columns carry isBoltShear, and the other columns pass false.
				repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.MainTable), new ColValue("BoltAssemblyName", scc, false, XmlRight), showBAName);
				repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, XmlRight), false);
				repTabMan.RegCol(new ColValHead("F", "t", fcSign, "BoltTensionForce", ExplanationTableItem.Ft, TableType.MainTable), new ColValue("BoltTensionForce", fc, true, XmlRight), false);
				repTabMan.RegCol(new ColValHead("V", null, fcSign, "BoltShearForcePre", ExplanationTableItem.V, TableType.MainTable), new ColValue("BoltShearForces", fc, true, XmlRight), isBoltShear);
				// The ASD slip resistance column is headed Rn/Ω with the Slip resource as its
				// subscript. It is explained by the FsRd_Asd legend item and filled from
				// BoltShearResistance.
				repTabMan.RegCol(new ColValHead("Rn/Ω", ConModeler.Properties.Resources.Slip, fcSign, "BoltSlipResistanceAISC", ExplanationTableItem.FsRd_Asd, TableType.MainTable), new ColValue("BoltShearResistance", fc, false, XmlRight), isBoltShear);
				repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, "UtilizationTens", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheckTension", chc, true, XmlRight), false);
				repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts, TableType.MainTable), new ColValue("UnityCheckShear", chc, true, XmlRight), isBoltShear);
				// Detailing goes through RegBaseCol instead of RegCol and is tied to isDetailing.
				repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable), new ColValue("Detailing", bYNc, false, XmlRight), isDetailing);
				repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, XmlRight), false);

				// The design data table repeats the bolt assembly name, then adds the tension
				// resistance and the friction coefficient taken from SlipResistanceCoeff.
				repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.DesignData), new ColValue("BoltAssemblyName", scc, false, XmlRight), false);
				repTabMan.RegCol(new ColValHead("Rn/Ω", ConModeler.Properties.Resources.Tension, null, "BoltTensionResistanceAISC", ExplanationTableItem.FtRd_Asd, TableType.DesignData), new ColValue("BoltTensionResistance", fc, false, XmlRight), false);
				repTabMan.RegCol(new ColValHead("μ", null, null, "FrictionCoefficientPbolt", ExplanationTableItem.mu, TableType.DesignData), new ColValue("SlipResistanceCoeff", cc, false, XmlRight), false);
			}
			else if(subcode == AmericanSubcode.AISC_16)
			{
				repTabMan.RegCol(new ColNameHead("ShapeCaption", TableType.MainTable), new ColValue(string.Empty, null, false, XmlRight), false);
				repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, XmlRight), false);
				repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.MainTable), new ColValue("BoltAssemblyName", scc, false, XmlRight), showBAName);
				repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, XmlRight), false);
				repTabMan.RegCol(new ColValHead("F", "t", fcSign, "BoltTensionForce", ExplanationTableItem.Ft, TableType.MainTable), new ColValue("BoltTensionForce", fc, true, XmlRight), false);
				repTabMan.RegCol(new ColValHead("V", null, fcSign, "BoltShearForcePre", ExplanationTableItem.V, TableType.MainTable), new ColValue("BoltShearForces", fc, true, XmlRight), isBoltShear);
				// &#981; is the HTML entity for φ, so the header reads φR with a subscript of "n,"
				// followed by the lower-cased Slip text. The column shows the same
				// BoltShearResistance value as the ASD layout, under the FsRd_Lrfd legend item.
				repTabMan.RegCol(new ColValHead("&#981;R", "n," + ConModeler.Properties.Resources.Slip.ToLower(), fcSign, "BoltSlipResistanceAISC", ExplanationTableItem.FsRd_Lrfd, TableType.MainTable), new ColValue("BoltShearResistance", fc, false, XmlRight), isBoltShear);
				repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, "UtilizationTens", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheckTension", chc, true, XmlRight), false);
				repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts, TableType.MainTable), new ColValue("UnityCheckShear", chc, true, XmlRight), isBoltShear);
				repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable), new ColValue("Detailing", bYNc, false, XmlRight), isDetailing);
				repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, XmlRight), false);

				repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.DesignData), new ColValue("BoltAssemblyName", scc, false, XmlRight), false);
				// Tension resistance uses the same φR form, with the lower-cased Tension text as
				// subscript and the FtRd_Lrfd legend item.
				repTabMan.RegCol(new ColValHead("&#981;R", "n," + ConModeler.Properties.Resources.Tension.ToLower(), null, "BoltTensionResistanceAISC", ExplanationTableItem.FtRd_Lrfd, TableType.DesignData), new ColValue("BoltTensionResistance", fc, false, XmlRight), false);
				repTabMan.RegCol(new ColValHead("μ", null, null, "FrictionCoefficientPbolt", ExplanationTableItem.mu, TableType.DesignData), new ColValue("SlipResistanceCoeff", cc, false, XmlRight), false);
			}
		}
	}
}
