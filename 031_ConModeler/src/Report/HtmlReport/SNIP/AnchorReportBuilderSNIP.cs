/*
 * Builds the SNIP anchor result table by registering its columns with repTabMan. The inherited
 * constructor stores the results and report, and RegisterColumns only declares columns; it renders
 * nothing. RegisterColumns first sets the visible properties from the whole result set. It then
 * picks the columns from the first result alone. That result's CanAnchorsBeChecked flag adds or
 * drops the item, load, utilization and design-data columns. Its BasePlateContactType decides
 * whether the steel shear resistance goes in the main table or in the design-data table. Most
 * value columns name their property through AnchorageCalculationDecorator.GetPropertyName on a
 * lambda over that first result.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport;
using SyneLin.WsBasicTypes;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionPlugIn;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using PrideZa.ConnectionBasicTypes.Check;
using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;

namespace ConModeler.Report.HtmlReport.SNIP
{
	/// <summary>
	/// A connector builder like the bolt builders, so the caller passes the output type in.
	/// </summary>
	public class AnchorReportBuilderSNIP : ConnectorReportBuilder
	{
		public AnchorReportBuilderSNIP(IEnumerable<BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
			: base(boltResults, report, model, explanationTable, explanation, boltOutputType)
		{
		}

		public override void RegisterColumns()
		{
			// The visible properties are derived from every result, while the column layout below
			// comes from the first result only.
			repTabMan.SetVisibleProperties(AnchorageViewFactory.GetViewProperties(results));
			// The code type is fixed to CZ_CSN_EN here. Only the resistance headers receive this
			// resource manager, each with its own key such as "Anchor_Pullout".
			var resMan = new CodeObjFactory(CodeType.CZ_CSN_EN).GetResourceManager();
			// Precondition: results must be non-empty and its first item must implement
			// IAnchorCheckResData. Otherwise defaultResult is null and the property reads below
			// cannot run.
			var defaultResult = results.FirstOrDefault() as IAnchorCheckResData;
			// The shape column has an empty value name and a null formatter. It is the only column
			// here that passes true as the last RegCol argument in the main table.
			repTabMan.RegCol(new ColNameHead("ShapeCaption", TableType.MainTable), new ColValue(string.Empty, null, false, "class=\"right\" "), true);
			// The item and load columns appear only for results whose anchors can be checked.
			// Without them the main table starts at the forces.
			if (defaultResult.CanAnchorsBeChecked)
			{
				repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.Name), scc, false, "class=\"right\" "), false);
				repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.LoadCase), scc, false, "class=\"right\" "), false);
			}
			// The tension, shear and moment columns are registered whatever CanAnchorsBeChecked
			// is. Forces use fc with fcSign, and the moment uses mc with mcSign.
			repTabMan.RegCol(new ColValHead("N", "an", fcSign, "BoltTensionForce", ExplanationTableItem.Ned, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltTensionForce), fc, true, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("V", "an", fcSign, "BoltShearForce", ExplanationTableItem.Ved, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltShearForce), fc, true, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("M", "an", mcSign, "BendingMoment", ExplanationTableItem.Med, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltMomentForce), mc, true, "class=\"right\" "), false);
			// The concrete breakout and pull-out resistances are always in the main table. Each
			// carries resMan and a resource key, unlike the force columns.
			repTabMan.RegCol(new ColValHead("N", "ult,c", fcSign, "EN_Anchors_Nrdc", ExplanationTableItem.EN_Nrdc, TableType.MainTable, null, resMan, "Anchor_TensionBreakout"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.ConeBreakoutResistance), fc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("N", "ult,p", fcSign, "EN_Anchors_Nrdp", ExplanationTableItem.EN_Nrdp, TableType.MainTable, null, resMan, "Anchor_Pullout"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.ConcretePullOutResistance), fc, false, "class=\"right\" "), false);
			// Exactly one steel shear resistance column can appear. With WithLeverArm it is
			// BoltShearResistanceAnchorLeverArm in the main table. With any other contact type it
			// is BoltShearResistanceAnchor in the design-data table, but only when anchors can be
			// checked. With neither condition there is no steel shear column.
			if (defaultResult.BasePlateContactType == SyneLin.Connections.Data.BasePlateContactType.WithLeverArm)
				repTabMan.RegCol(new ColValHead("V", "ult,s", fcSign, "EN_AnchorShearResistance", ExplanationTableItem.EN_Vrds_LeverArm, TableType.MainTable, null, resMan, "Anchor_Shear_LeverArm"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltShearResistanceAnchorLeverArm), fc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("V", "ult,c", fcSign, "EN_Anchors_Vrdc", ExplanationTableItem.EN_Vrdc, TableType.MainTable, null, resMan, "Anchor_ShearBreakout"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.ConcreteShearBreakOutResistance), fc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("V", "ult,cp", fcSign, "EN_Anchors_Vrdcp", ExplanationTableItem.EN_Vrdcp, TableType.MainTable, null, resMan, "Anchor_Pryout"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.ConcretePryOutfailureResistance), fc, false, "class=\"right\" "), false);
			// The utilization columns use chc with chcSign. Only the tension utilization passes
			// true as ColValue's third argument.
			if (defaultResult.CanAnchorsBeChecked)
			{
				repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, "UtilizationTens", ExplanationTableItem.Utt, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.UnityCheckTensionMax), chc, true, "class=\"right\" "), false);
				repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.UnityCheckShearMax), chc, false, "class=\"right\" "), false);
				repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, "UtilizationTensShearUTTS", ExplanationTableItem.Utts, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.InteractionTensionShear), chc, false, "class=\"right\" "), false);
				// These two value names are literal strings rather than lambdas, so renaming the
				// matching properties would not update them at compile time.
				repTabMan.RegCol(new ColValHead("Ut", "ts,s", chcSign, "UtilizationTensShearSteel", ExplanationTableItem.UttsSteel, TableType.MainTable), new ColValue("InteractionTensionShearSteel", chc, false, "class=\"right\" "), false);
				repTabMan.RegCol(new ColValHead("Ut", "ts,c", chcSign, "UtilizationTensShearConcrete", ExplanationTableItem.UttsConcrete, TableType.MainTable), new ColValue("InteractionTensionShearConcrete", chc, false, "class=\"right\" "), false);
			}
			// Detailing goes through RegBaseCol, not RegCol, and its last argument comes from
			// isDetailing.
			repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.Detailing), bYNc, false, "class=\"right\" "), isDetailing);
			repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.CheckStatus), csc, false, "class=\"right\" "), false);
			// The design-data table is filled only when anchors can be checked. Otherwise at most
			// the lever-arm case adds nothing here.
			if (defaultResult.CanAnchorsBeChecked)
			{
				repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.DesignData), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltAssemblyName), scc, false, "class=\"right\" "), true);
				repTabMan.RegCol(new ColValHead("N", "ult,s", fcSign, "EN_AnchorTensionResistance", ExplanationTableItem.EN_Nrds, TableType.DesignData, null, resMan, "Anchor_Tension"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltTensionResistance), fc, false, "class=\"right\" "), false);
				// This is the complement of the earlier lever-arm test, so the two steel shear
				// columns never appear together.
				if (defaultResult.BasePlateContactType != SyneLin.Connections.Data.BasePlateContactType.WithLeverArm)
					repTabMan.RegCol(new ColValHead("V", "ult,s", fcSign, "EN_AnchorShearResistance", ExplanationTableItem.EN_Vrds, TableType.DesignData, null, resMan, "Anchor_Shear"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltShearResistanceAnchor), fc, false, "class=\"right\" "), false);
				// The bending resistance uses the moment formatter mc with mcSign, matching the
				// moment force column.
				repTabMan.RegCol(new ColValHead("M", "ult,s", mcSign, "EN_AnchorBendingResistance", ExplanationTableItem.EN_Mrdc, TableType.DesignData, null, resMan, "StandOffBending"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.MomentResistance), mc, false, "class=\"right\" "), false);
			}
		}
	}
}
