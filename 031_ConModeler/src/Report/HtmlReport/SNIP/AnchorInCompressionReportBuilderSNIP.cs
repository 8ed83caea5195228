/*
 * Builds the HTML result table for anchors loaded in compression under the SNIP code by
 * registering its columns with the inherited table manager. The first check result decides which
 * columns exist for the whole table. Its flags pick the optional columns, and its code type
 * supplies the resource manager for code references. Each value column is bound to a result
 * property through its name, and the base class fills the rows from those names.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using ConModeler.Report.HtmlReport.Common;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionPlugIn;

namespace ConModeler.Report.HtmlReport.SNIP
{
	public class AnchorInCompressionReportBuilderSNIP : ConnectorReportBuilder
	{
		#region public methods

		/// <summary>
		/// Passes all arguments unchanged to the base builder; columns are only registered later,
		/// when RegisterColumns is called.
		/// </summary>
		public AnchorInCompressionReportBuilderSNIP(IEnumerable<BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable,
			bool explanation, ConnOutputType boltOutputType)
			: base(boltResults, report, model, explanationTable, explanation, boltOutputType)
		{
		}

		/// <summary>
		/// Registers main-table and design-data columns in display order. Optional columns depend
		/// on defaultResult.CanAnchorsBeChecked and BasePlateContactType.
		/// </summary>
		public override void RegisterColumns()
		{
			// Requires results to hold at least one IAnchorCheckResData. If the sequence is empty,
			// or the first item is another type, defaultResult is null and the first member access
			// below throws.
			var defaultResult = results.FirstOrDefault() as IAnchorCheckResData;
			repTabMan.SetVisibleProperties(AnchorageViewFactory.GetViewProperties(results));
			// Resource manager for the first result's code type. It is handed to the design-data
			// heads together with a key such as "Anchor_Pryout".
			ResourceManager codeSign = new CodeObjFactory(defaultResult.CodeTypeEnum).GetResourceManager();
			repTabMan.RegCol(new ColNameHead(Explanations.ShapeCaption, TableType.MainTable), new ColValue(string.Empty, null, false, @"class=""right"" "), true);
			if (defaultResult.CanAnchorsBeChecked)
				repTabMan.RegCol(new ColNameHead(Explanations.Item, TableType.MainTable),
					new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.Name),
					scc, false, @"class=""right"" "), true);
			repTabMan.RegCol(new ColNameHead(Explanations.Loads, TableType.MainTable),
				new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.LoadCase), scc, false, @"class=""right"" "), true);
			// The N column shows BoltTensionForce under the stand-off compressive-force label.
			repTabMan.RegCol(new ColValHead("N", Explanations.an, fcSign, PropNames.AUS_StandOffAnchorCompressiveForce, ExplanationTableItem.Fc, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltTensionForce), fc, true, @"class=""right"" "), false);
			repTabMan.RegCol(new ColValHead("V", Explanations.an, fcSign, PropNames.BoltShearForce, ExplanationTableItem.Ved, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltShearForce), fc, true, @"class=""right"" "), false);
			repTabMan.RegCol(new ColValHead("M", Explanations.an, mcSign, PropNames.BendingMoment, ExplanationTableItem.Med, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltMomentForce), mc, true, @"class=""right"" "), false);

			// With steel plastic distribution, shear resistance is shown through the lever-arm
			// value, whether or not anchors can be checked. Otherwise the plain anchor shear
			// resistance is registered further down, but only for checkable anchors. If both
			// conditions fail, no steel shear resistance column appears at all.
			if (defaultResult.BasePlateContactType == BasePlateContactType.SteelPlasticDistribution)
			{
				repTabMan.RegCol(new ColValHead("V", Explanations.ult_s, fcSign, PropNames.EN_AnchorShearResistance, ExplanationTableItem.EN_Vrds_LeverArm, TableType.DesignData,
					null, codeSign, "Anchor_Shear_LeverArm"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltShearResistanceAnchorLeverArm), fc, false, @"class=""right"" "), false);
			}

			repTabMan.RegCol(new ColValHead("V", Explanations.ult_c, fcSign, PropNames.EN_Anchors_Vrdc, ExplanationTableItem.EN_Vrdc, TableType.MainTable, null, codeSign, "Anchor_ShearBreakout"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.ConcreteShearBreakOutResistance), fc, false, @"class=""right"" "), false);
			repTabMan.RegCol(new ColValHead("V", Explanations.ult_cp, fcSign, PropNames.EN_Anchors_Vrdcp, ExplanationTableItem.EN_Vrdcp, TableType.MainTable, null, codeSign, "Anchor_Pryout"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.ConcretePryOutfailureResistance), fc, false, @"class=""right"" "), false);
			if (defaultResult.CanAnchorsBeChecked)
			{
				repTabMan.RegCol(new ColValHead("Ut", Explanations.s, chcSign, PropNames.UtilizationShear, ExplanationTableItem.Uts, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.UnityCheckShearMax), chc, true, @"class=""right"" "), false);
				// This binding uses a PropNames constant directly instead of a lambda-derived
				// name, so it is not checked against the result type.
				repTabMan.RegCol(new ColValHead("Ut", Explanations.ts_s, chcSign, PropNames.UtilizationTensShearSteelEN, ExplanationTableItem.EN_UttsSteel, TableType.MainTable), new ColValue(PropNames.InteractionTensionShearSteel, chc, true, @"class=""right"" "), false);
			}
			// The detailing column goes through RegBaseCol and is controlled by the inherited
			// isDetailing flag.
			repTabMan.RegBaseCol(new ColNameHead(Explanations.Detailing, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.Detailing), bYNc, false, @"class=""right"" "), isDetailing);
			repTabMan.RegCol(new ColNameHead(Explanations.Status, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.CheckStatus), csc, false, @"class=""right"" "), false);
			if (defaultResult.CanAnchorsBeChecked)
			{
				repTabMan.RegCol(new ColNameHead(Explanations.GradeCaption, TableType.DesignData),
					new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltAssemblyName), scc, false, @"class=""right"" "), true);
				repTabMan.RegCol(new ColNameHead(Explanations.GapCaption, TableType.DesignData), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.StandOffGap), plc, false, @"class=""right"" "), false);
				repTabMan.RegCol(new ColValHead("N", Explanations.c_ult, fcSign, PropNames.EN_AnchorCompressionResistance, ExplanationTableItem.EN_NrdComp, TableType.DesignData, null, codeSign, "StandOffCompression"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.CompressionResistance), fc, false, @"class=""right"" "), false);
				// This mirrors the lever-arm case above. The two shear resistance columns are
				// mutually exclusive, so at most one is ever registered.
				if (defaultResult.BasePlateContactType != BasePlateContactType.SteelPlasticDistribution)
					repTabMan.RegCol(new ColValHead("V", Explanations.ult_s, fcSign, PropNames.EN_AnchorShearResistance, ExplanationTableItem.EN_Vrds, TableType.DesignData,
						null, codeSign, "Anchor_Shear"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltShearResistanceAnchor), fc, false, @"class=""right"" "), false);
				repTabMan.RegCol(new ColValHead("M", Explanations.ult_s, mcSign, PropNames.EN_AnchorBendingResistance, ExplanationTableItem.EN_Mrdc, TableType.DesignData,
						null, codeSign, "StandOffBending"), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.MomentResistance), mc, false, @"class=""right"" "), false);
			}
		}
		#endregion
	}
}
