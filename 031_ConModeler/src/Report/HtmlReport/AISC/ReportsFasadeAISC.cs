/*
 * Produces the AISC part of the HTML connection report. GenerateReport creates one builder per
 * kind of connector result, and all of them write into the same StringBuilder. It sets the design
 * subcode on the builders that implement IAmericanSubcode, then lets each builder append its data
 * in list order. AppendCodeSetupValues writes the AISC code setup as table lines. Each line pairs
 * a localized caption with a converted value, a unit sign and a code reference whose text depends
 * on the current subcode.
 */
using System.Text;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.AISC.Formulas;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using ConModeler.Properties;
using GALVENO.UI.Common.Converters;
using CI.Common.UnitConverters;
using System.Resources;
using ConModeler.Report.HtmlReport.AISC.ReportBuilders;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;

namespace ConModeler.Report.HtmlReport.AISC
{
	/// <summary>
	/// --Facade-- for reporting. Its main purpose is to produce HTML layout of connection check results for the AISC code.
	/// </summary>
	public class ReportsFasadeAISC : IReportGenerator
	{
		/// <summary>
		/// Creates a new instance of <see cref="ReportsFasadeAISC"/> class.
		/// </summary>
		public ReportsFasadeAISC()
		{
		}

		/// <summary>
		/// Generates report string.
		/// </summary>
		/// <param name="report">The string builder to add the report to.</param>
		/// <param name="model">Failed checks of Connection.</param>
		/// <param name="explanationTable">Records for Notes.</param>
		public void GenerateReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
		{
			// The order in which builders are added is the order of sections in the report,
			// because each builder appends to the shared report when the loop reaches it.
			IList<IReportBuilder> builders = new List<IReportBuilder>();

			// Every builder receives the same report, model, legend list and explanation flag.
			// Only the result set and, where it is passed, the output type differ.
			builders.Add(new TimberBoltReportBuilder(model.BoltResultsTimber, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.BoltTimber));
			builders.Add(new BoltReportBuilderAISC(model.BoltResults, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.Bolt));
			builders.Add(new PreloadedBoltReportBuilderAISC(model.BoltResultsPre, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.BoltPreloaded));
			builders.Add(new AnchorReportBuilderAISC(model.BoltResultsAnchor, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.Anchor));
			builders.Add(new AnchorInCompressionReportBuilderAISC(model.BoltsAnchorCompression, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.AnchorInCompression));
			builders.Add(new WeldReportBuilderAISC(model.WeldResults, report, model, explanationTable, model.Setup.Explanation));

			// The concrete block section is skipped whenever the editor reports standoff anchors.
			if (!model.Editor.AreStandoffAnchors())
			{
				builders.Add(new ConcreteBlockReportBuilderAISC(model.ConcreteBlockResults, report, model, explanationTable, model.Setup.Explanation));
			}

			// Base plate shear results are reported only when the editor says the base plate force
			// is carried by shear or a shear iron.
			if (model.Editor.IsBasePlateForceTransferedByShearOrShearIron())
			{
				builders.Add(new BasePlateShearReportBuilderAISC(model.BasePlateShear, report, model, explanationTable, model.Setup.Explanation));
			}

			foreach (var reportBuilder in builders)
			{
				// The subcode comes from the design header of the editor's data. It is assigned
				// before AppendReportData, so it is in place when the AISC builders read it in
				// RegisterColumns.
				if (reportBuilder is ReportBuilders.IAmericanSubcode)
				{
					(reportBuilder as ReportBuilders.IAmericanSubcode).subcode = (model.Editor as IConnectionDataRepository).DataWs.HeaderData.DesignSubcode;
				}

				reportBuilder.AppendReportData();
			}
		}

		/// <summary>
		/// Appends values of code setup to report string of given <see cref="StringBuilder"/>.
		/// </summary>
		/// <param name="model">The connection model.</param>
		/// <param name="sb">The string builder to add values to report string.</param>
		/// <param name="setup">The code setup to be reported.</param>
		public void AppendCodeSetupValues(StringBuilder sb, ConnReportModel model, CodeSetupItem setup)
		{
			// The coefficient converter is reused for every numeric row. Converting 1 with the
			// signOnly parameter yields the sign text placed in the unit column of those rows,
			// while boolean and text rows pass an empty string.
			ResourceManager rm = Resources.ResourceManager;
			var convFactor = new CoeffConverter();
			var sign = ((StraightConverter)convFactor).Convert(1d, typeof(string), "signOnly", model.RequiredCulture).ToString();
			var converter = new BooleanToYesNoStringConverter();

			// Any other setup type appends nothing.
			if (setup is CodeSetupItemAISC)
			{
				var setupAISC = setup as CodeSetupItemAISC;

				// Each row passes caption, value, sign and reference. Values are read from the
				// setup through the model's code setup library data. References come from
				// GetCodeRefString, which returns empty for an unhandled subcode.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("FrictionCoeff", model.RequiredCulture), ((StraightConverter)convFactor).Convert(setupAISC.FrictionCoeff(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, AiscSubcodeFormulasFactory.GetCodeRefString("BasePlateShearLRFD"));
				ConnReportHelper.AppendTableLine(sb, rm.GetString("FrictionCoefficientPbolt", model.RequiredCulture), ((StraightConverter)convFactor).Convert(setupAISC.FrictionCoefficientPbolt(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, AiscSubcodeFormulasFactory.GetCodeRefString("PreBoltShearLRFD"));
				// Plastic strain has a unit sign but no code reference.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("PlasticStrain", model.RequiredCulture), ((StraightConverter)convFactor).Convert(setupAISC.PlasticStrain(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, string.Empty);
				// Weld stress evaluation is written as returned, with no conversion, sign or
				// reference; the concrete breakout row below works the same way.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("WeldStressEvaluation", model.RequiredCulture), setupAISC.WeldStressEvaluation(model.Data.MainData.CodeSetup.LibData), string.Empty, string.Empty);
				// Boolean settings pass through BooleanToYesNoStringConverter, so they print as
				// yes/no text.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("CheckDetailing", model.RequiredCulture), converter.Convert(setupAISC.CheckDetailing(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
				ConnReportHelper.AppendTableLine(sb, rm.GetString("DistanceDiameterBetween", model.RequiredCulture), ((StraightConverter)convFactor).Convert(setupAISC.DistanceDiameterBetween(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, AiscSubcodeFormulasFactory.GetCodeRefString("DistDiamBetween"));
				ConnReportHelper.AppendTableLine(sb, rm.GetString("DistanceDiameterEdge", model.RequiredCulture), ((StraightConverter)convFactor).Convert(setupAISC.DistanceDiameterEdge(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, AiscSubcodeFormulasFactory.GetCodeRefString("DistDiamEdge"));

				ConnReportHelper.AppendTableLine(sb, rm.GetString("ConcreteBreakoutResistance", model.RequiredCulture), setupAISC.ApplyConeBreakoutCheck(model.Data.MainData.CodeSetup.LibData), string.Empty, string.Empty);

				ConnReportHelper.AppendTableLine(sb, rm.GetString("BaseMetalCapacityCodeSet", model.RequiredCulture), converter.Convert(setupAISC.BaseMetalCapacity(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, AiscSubcodeFormulasFactory.GetCodeRefString("WeldBaseMetalLRFD"));
				ConnReportHelper.AppendTableLine(sb, rm.GetString("CrackedConcrete", model.RequiredCulture), converter.Convert(setupAISC.CrackedConcrete(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, AiscSubcodeFormulasFactory.GetCodeRefString("CrackedConcrete"));
				// The two deformation limit rows call methods on the base setup rather than on the
				// AISC cast. The limit value carries a fixed literal reference instead of a
				// subcode lookup.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("LimitDeformationCheck", model.RequiredCulture), converter.Convert(setup.LimitDeformationCheck(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
				ConnReportHelper.AppendTableLine(sb, rm.GetString("LimitDeformation", model.RequiredCulture), ((StraightConverter)convFactor).Convert(setup.LimitDeformation(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, "CIDECT DG 1, 3 - 1.1");
				// The reference column here holds a tooltip resource string, and it is
				// localized with RequiredCulture.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("AnalysisGNL", model.RequiredCulture), converter.Convert(setupAISC.AnalysisGNL(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, rm.GetString("AnalysisGNLTT", model.RequiredCulture));
			}
		}
	}
}
