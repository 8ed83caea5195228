/*
 * Builds the one-row crack width summary table for one SLS combination and holds the force tooltip
 * lookup that the other summary presenters reuse. GetForcesTooltip maps a combination type to
 * tooltip texts for N, My and Mz: the frequent combinations get one set and every other type gets
 * the quasi-permanent set. Table() binds its columns straight to the result object by property
 * path and, depending on the code type and tightness class, picks either depth columns or crack
 * width columns. HtmlTableSummaryCrackDepthVM derives a capped ratio and a pass or fail verdict
 * from the result's X and X_min, once, in its constructor.
 */
using GALVENO.Analysis;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System;
using System.Collections.Generic;

namespace GALVENO.ConcServicePresentation.Presenters
{
    
    
    /// <summary>
    /// Row object for a crack depth check. CheckValue, LimitCheckValue and Result are fixed in the
    /// constructor, so later changes to the wrapped result do not reach them, while Fd and
    /// CombiType read through to the result on every access.
    /// </summary>
    class HtmlTableSummaryCrackDepthVM
    {
        GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
        public HtmlTableSummaryCrackDepthVM(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
            // The limit is copied as given; only the check value and the verdict are computed
            // here.
            this.LimitCheckValue = resSLSCrackWidthOneCombiEC2.LimitCheckValue;

            // Without X_min, the check value keeps its default of 0 and passes unchanged through
            // the cap and the comparison below.
            if (resSLSCrackWidthOneCombiEC2.X_min.HasValue)
            {
                // Ratio X_min / X; for example 0.05 / 0.10 gives 0.5, and 0.15 / 0.10 gives 1.5.
                this.CheckValue = resSLSCrackWidthOneCombiEC2.X_min.Value / resSLSCrackWidthOneCombiEC2.X;

            }
            // Caps the ratio at 10, so 25 becomes 10; a positive X_min over an X of 0 gives
            // infinity in double arithmetic, and the cap also turns that into 10.
            this.CheckValue = Math.Min(this.CheckValue, 10);

            // Pass when IsLesser(1) holds for the capped ratio, so 0.5 passes and 1.5 fails; a
            // ratio of exactly 1 is decided by IsLesser.
            this.Result = this.CheckValue.IsLesser(1) ? CheckResult.Pass : CheckResult.Fail;
        }

        private double X
        {
            get
            {
                return this.resSLSCrackWidthOneCombiEC2.X;
            }
        }
        private double X_min
        {
            get
            {
                return this.resSLSCrackWidthOneCombiEC2.X_min.Value;
            }
        }

        public InternalForce Fd
        {
            get
            {
                return this.resSLSCrackWidthOneCombiEC2.Fd;
            }
        }
        public CombinationType CombiType
        {
            get
            {
                return this.resSLSCrackWidthOneCombiEC2.CombiType;
            }
        }
        /// <summary>
        /// These are set only by the constructor; the private setters keep the verdict tied to the
        /// ratio computed there.
        /// </summary>
        public CheckResult Result { get; private set; }

        public double CheckValue { get; private set; }

        public double LimitCheckValue { get; private set; }
    }

    /// <summary>
    /// Unlike the other summary presenters, this table uses the result object itself as its row and
    /// binds with property paths such as "Fd.N".
    /// </summary>
    public class HtmlTableSummaryCrackWidth :HtmlTable
    {
        private GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
        public HtmlTableSummaryCrackWidth(System.Windows.ResourceDictionary resources, GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) : base(resources)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }

        /// <summary>
        /// Static and internal so that the tensile stress, tensile strain and reinforcement stress
        /// presenters can reuse it; the outs come in N, My, Mz order.
        /// </summary>
        internal static void GetForcesTooltip(CombinationType combinationType, out string sNtootip, out string sMytootip, out string sMztootip)
        {
            sNtootip = string.Empty;
            sMytootip = string.Empty;
            sMztootip = string.Empty;
            // The three frequent variants share one set of texts; SLS_Quasi, and every other type
            // through default, get the quasi-permanent set, so each call assigns all three outs.
            switch (combinationType)
            {
                case CombinationType.SLS_Frequent:
                case CombinationType.SLS_Frequent_Temperature:
                case CombinationType.SLS_Frequent_Reduced:
                    sNtootip = Resources.DictionaryConcreteResultsString_FrequentSLSNForce;
                    sMytootip = Resources.DictionaryConcreteResultsString_FrequentSLSMyMoment;
                    sMztootip = Resources.DictionaryConcreteResultsString_FrequentSLSMzMoment;
                    break;
                case CombinationType.SLS_Quasi:
                default:
                    sNtootip = Resources.DictionaryConcreteResultsString_QuasiSLSNForce;
                    sMytootip = Resources.DictionaryConcreteResultsString_QuasiSLSMyMoment;
                    sMztootip = Resources.DictionaryConcreteResultsString_QuasiSLSMzMoment;
                    break;
            }
        }

        public override SimpleTable Table()
        {
            string sN, sMy, sMz;
            GetForcesTooltip(this.resSLSCrackWidthOneCombiEC2.CombiType, out sN, out sMy, out sMz);
            // The key is a literal string, so renaming the result's CombiType property does not
            // update it.
            var combicolumn = new TableColumnDefinition("CombiType", Resources.DictionaryConcreteResultsString_CrackWidthCombination, new CombinationTypeCrackWidthConvertor(), null, Resources.DictionaryConcreteResultsString_CrackWidthCombinationExplanation);

            // These paths reach into the result's Fd force, because the row is the raw result and
            // not a view model with flat N, My and Mz.
            var NColumn = new TableColumnDefinition("Fd.N", "N", new ForceConverter(), sN, true);
            var MyColumn = new TableColumnDefinition("Fd.My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), sMy, true);
            var MzColumn = new TableColumnDefinition("Fd.Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), sMz, true);
            TableColumnDefinition xColumn = null;
            TableColumnDefinition xlimcolumn = null;
            TableColumnDefinition wkcolumn = null;

            // Depth columns appear only for code type F with tightness class B or C; every other
            // code type or class gets crack width columns.
            if (this.resSLSCrackWidthOneCombiEC2.CodeType == GALVENO.Services.Setup.Concrete.Ec2.EC2CodeType.F &&
                (
                    this.resSLSCrackWidthOneCombiEC2.ClassificationOfTightness == GALVENO.StructModel.Structure.TightnessClass.B ||
                    this.resSLSCrackWidthOneCombiEC2.ClassificationOfTightness == GALVENO.StructModel.Structure.TightnessClass.C
                ))
            {
                // The keys Xu and XuLim are read from the result row; their tooltips come from the
                // UI concrete service point resources and not from the translation resources.
                xColumn = new TableColumnDefinition("Xu", "x", new PLConverter(), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.xu, true);
                xlimcolumn = new TableColumnDefinition("XuLim", ProtocolHelpersCs.WriteSubscriptValue("x", "lim"), new PLConverter(), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.xu_lim, true);
            }
            else
            {
                // In this branch xColumn stays null and wkcolumn is set, the reverse of the branch
                // above.
                wkcolumn = new TableColumnDefinition("W", ProtocolHelpersCs.WriteSubscriptValue("w", "k"), new CrackWidthConverter(), Resources.DictionaryConcreteResultsString_CrackWidthWExplanation, false);

                // With CalculationWk1 set, the limit column shows w_k1 under the key Wlim and has
                // no tooltip.
                if (this.resSLSCrackWidthOneCombiEC2.CalculationWk1)
                {
                    xlimcolumn = new TableColumnDefinition("Wlim", ProtocolHelpersCs.WriteSubscriptValue("w", "k1"), new CrackWidthConverter());
                }
                else
                {

                    // The EN code type gets one explanation text and every other code type gets
                    // the other.
                    string tooltipLim = this.resSLSCrackWidthOneCombiEC2.CodeType == GALVENO.Services.Setup.Concrete.Ec2.EC2CodeType.EN ? Resources.DictionaryConcreteResultsString_CrackWidthWLim_7_1N_Explanation : Resources.DictionaryConcreteResultsString_CrackWidthWLim_7_101N_Explanation;
                    xlimcolumn = new TableColumnDefinition("Wlim", ProtocolHelpersCs.WriteSubscriptValue("w", "lim"), new CrackWidthConverter(), tooltipLim, true);
                }
            }

            var checkValueColumn = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            var limitCheckValueColumn = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            var resultColumn = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(),null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);
            NColumn.ConverterParameter = "N";
            MyColumn.ConverterParameter = "My";
            MzColumn.ConverterParameter = "Mz";
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(combicolumn);
            columns.Add(NColumn);
            columns.Add(MyColumn);
            columns.Add(MzColumn);
            // In each branch exactly one of xColumn and wkcolumn is set, and xlimcolumn is set on
            // all three paths, so the list always holds nine non-null columns.
            columns.Add(xColumn ?? wkcolumn);
            columns.Add(xlimcolumn);
            columns.Add(checkValueColumn);
            columns.Add(limitCheckValueColumn);
            columns.Add(resultColumn);

            List<object> data = new List<object>();
            // The row is the stored result itself, which the property-path keys above rely on.
            data.Add(this.resSLSCrackWidthOneCombiEC2);
            if (data.Count == 0)
                return null;
            return new SimpleTable(data, columns);
        }
    }
}
