/*
 * Builds the Canadian-code parts of the connection HTML report. GenerateReport makes one report
 * builder per kind of check result, adding two of them only when the editor state asks for them,
 * and then runs each one against the shared report StringBuilder. AppendCodeSetupValues writes the
 * code-setup table as one line per setting, with a label in the report culture, a converted value,
 * a unit sign and a code reference. The setup rows are written only when the setup item is the
 * Canadian one.
 */
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.Converters;
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;
using System.Text;

namespace ConModeler.Report.HtmlReport.CAN
{
    public class ReportsFasadeCAN : Common.ReportHelpers.IReportGenerator
    {
        public ReportsFasadeCAN()
        { }

        /// <summary>
        /// Each builder takes its own result set from the model, plus the same report, explanation
        /// table and explanation flag, so all of them write into one shared output.
        /// </summary>
        public void GenerateReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            IList<IReportBuilder> linesBuilders = new List<IReportBuilder>();
            linesBuilders.Add(new TimberBoltReportBuilder(model.BoltResultsTimber, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.TimberBolt));
            linesBuilders.Add(new BoltReportBuilderCAN(model.BoltResults, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.Bolt));
            linesBuilders.Add(new PreloadedBoltReportBuilderCAN(model.BoltResultsPre, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.PreloadBolt));
            linesBuilders.Add(new AnchorReportBuilderCAN(model.BoltResultsAnchor, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.Anchor));
            linesBuilders.Add(new AnchorInCompressionReportBuilderCAN(model.BoltsAnchorCompression, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.AnchorCompression));
            linesBuilders.Add(new WeldReportBuilderCAN(model.WeldResults, report, model, explanationTable, model.Setup.Explanation));
            // The concrete block builder is left out when the anchors are standoff anchors.
            if (!model.Editor.AreStandoffAnchors())
            {
                linesBuilders.Add(new ConcreteBlockReportBuilderCAN(model.ConcreteBlockResults, report, model, explanationTable, model.Setup.Explanation));
            }
            // The base plate shear section is added only when the base plate force goes through
            // shear or a shear iron.
            if (model.Editor.IsBasePlateForceTransferedByShearOrShearIron())
            {
                linesBuilders.Add(new BasePlateShearReportBuilderCAN(model.BasePlateShear, report, model, explanationTable, model.Setup.Explanation));
            }

            // The builders run in the order they were added to the list.
            foreach (var lineBuilder in linesBuilders)
            {
                lineBuilder.AppendReportData();
            }
        }

        public void AppendCodeSetupValues(StringBuilder sb, ConnReportModel model, CodeSetupItem setup)
        {
            // The labels in every row are looked up in model.RequiredCulture, so they follow the
            // report language and not the UI language.
            System.Resources.ResourceManager resources = ConModeler.Properties.Resources.ResourceManager;

            BooleanToYesNoStringConverter converter = new BooleanToYesNoStringConverter();

            CoeffConverter koef = new CoeffConverter();

            // This converts the value 1 with the "signOnly" parameter to get the unit sign shown
            // for coefficient values. That one string is then used as the unit cell of every
            // numeric row below.
            string sign = koef.Convert(1d, typeof(string), "signOnly", model.RequiredCulture).ToString();

            // For any other setup type, this method appends nothing.
            if (setup is CodeSetupItemCanada)
            {
                // The localized word for a table is joined with a number to build the reference
                // cells for CSA tables 3 and 6.
                string table = Resources.Explanations.Table;
                // The is-check above means this cast cannot give null.
                CodeSetupItemCanada setupCAN = setup as CodeSetupItemCanada;
                // Each value is read by passing the model's code-setup LibData to a getter on the
                // setup item. It is not read from a stored field on the item.
                ConnReportHelper.AppendTableLine(sb, resources.GetString("Structural_Fi", model.RequiredCulture), koef.Convert(setupCAN.Structural_Fi(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, "CSA S16-14: 13.1");
                ConnReportHelper.AppendTableLine(sb, resources.GetString("Bolt_Fib", model.RequiredCulture), koef.Convert(setupCAN.Bolt_Fib(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, "CSA S16-14: 13.12.1.2");
                ConnReportHelper.AppendTableLine(sb, resources.GetString("Weld_Fiw", model.RequiredCulture), koef.Convert(setupCAN.Weld_Fiw(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, "CSA S16-14: 13.13.1");
                ConnReportHelper.AppendTableLine(sb, resources.GetString("FrictionCoefficientPbolt", model.RequiredCulture), koef.Convert(setupCAN.FrictionCoefficientPbolt(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, "CSA S16-14: " + table + " 3");
                ConnReportHelper.AppendTableLine(sb, resources.GetString("PlasticStrain", model.RequiredCulture), koef.Convert(setupCAN.PlasticStrain(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, string.Empty);
                // The weld stress evaluation value is passed as it is, with no converter and no
                // unit sign.
                ConnReportHelper.AppendTableLine(sb, resources.GetString("WeldStressEvaluation", model.RequiredCulture), setupCAN.WeldStressEvaluation(model.Data.MainData.CodeSetup.LibData), string.Empty, string.Empty);
                // Boolean settings go through the yes/no converter and have an empty unit cell.
                ConnReportHelper.AppendTableLine(sb, resources.GetString("CheckDetailing", model.RequiredCulture), converter.Convert(setupCAN.CheckDetailing(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
                ConnReportHelper.AppendTableLine(sb, resources.GetString("DistanceDiameterBetween", model.RequiredCulture), koef.Convert(setupCAN.DistanceDiameterBetween(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, "CSA S16-14: 22.3.1");
                ConnReportHelper.AppendTableLine(sb, resources.GetString("DistanceDiameterEdge", model.RequiredCulture), koef.Convert(setupCAN.DistanceDiameterEdge(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, "CSA S16-14: " + table + " 6");
                ConnReportHelper.AppendTableLine(sb, resources.GetString("BaseMetalCapacityCodeSet", model.RequiredCulture), converter.Convert(setupCAN.BaseMetalCapacity(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, Resources.CodeReferences.CISC.WeldBaseMetal);
                ConnReportHelper.AppendTableLine(sb, resources.GetString("CrackedConcrete", model.RequiredCulture), converter.Convert(setupCAN.CrackedConcrete(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
                // The two limit-deformation rows call methods on the base setup, not on setupCAN.
                ConnReportHelper.AppendTableLine(sb, resources.GetString("LimitDeformationCheck", model.RequiredCulture), converter.Convert(setup.LimitDeformationCheck(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
                ConnReportHelper.AppendTableLine(sb, resources.GetString("LimitDeformation", model.RequiredCulture), koef.Convert(setup.LimitDeformation(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sign, @"CIDECT DG 1, 3 - 1.1");
                // The analysis row's reference cell holds a localized tooltip text rather than a
                // code clause, and it is looked up in the report culture.
                ConnReportHelper.AppendTableLine(sb, resources.GetString("AnalysisGNL", model.RequiredCulture), converter.Convert(setupCAN.AnalysisGNL(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, resources.GetString("AnalysisGNLTT", model.RequiredCulture));
            }
        }
    }
}
