/*
 * Builds the one-row summary table for an EC2 ULS interaction check of one combination. It puts
 * the design forces (N, My, Mz, VEd, TEd) next to the V+T and V+T+M utilisations, the overall
 * utilisation, its limit and the check result. Table defines ten columns, gives the five force
 * columns converter parameters, and wraps the result in a private view model that serves as the
 * only row. The view model flattens the nested force and shear data into named properties that
 * match the column keys. It also replaces missing nested objects with zero.
 */
namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    using System.Collections.Generic;

    using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;

    using CI.Common.UnitConverters;
    using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
    using System.Windows;
    using PrideZa.Translation;

    /// <summary>
    /// Html Tabulka souhrnu výsledků interakce
    /// <para>HtmlTableSummaryInteractionEc2.cs</para>
    /// </summary>
    public class HtmlTableSummaryInteractionEc2 : HtmlTable
    {
        /// <summary>
        /// <see cref="IResULSInteractionOneCombiEC2"/>
        /// </summary>
        IResULSInteractionOneCombiEC2 actResult;


        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlTableSummaryInteractionEc2"/> class.
        /// </summary>
        /// <param name="actResult"><see cref="IResULSInteractionOneCombiEC2"/></param>
        /// <param name="resources"><see cref="ResourceDictionary"/></param>
        public HtmlTableSummaryInteractionEc2(IResULSInteractionOneCombiEC2 actResult, ResourceDictionary resources) : base(resources)
        {
            // Only stored here; a null result would surface later, when the view model reads it.
            this.actResult = actResult;
        }

        /// <summary>
        /// Vypíše tabulku do protokolu
        /// </summary>
        /// <returns><see cref="SimpleTable"/></returns>
        public override SimpleTable Table()
        {
            // Each key matches a property of HtmlTableSummaryInteractionEc2VM, and that link is
            // how each column finds its value.
            TableColumnDefinition n = new TableColumnDefinition("N", ProtocolHelpersCs.WriteSubscriptValue("N", "Ed"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteNEdExplanation, true);
            TableColumnDefinition my = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "Edy"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteMEydExplanation, true);
            TableColumnDefinition mz = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "Edz"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteMEzdExplanation, true);
            TableColumnDefinition ved = new TableColumnDefinition("Ved", ProtocolHelpersCs.WriteSubscriptValue("V", "Ed"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteVEdExplanation, true);
            // The key Mx feeds a column whose symbol is T with subscript Ed, so torsion is
            // displayed from the Mx property.
            TableColumnDefinition mx = new TableColumnDefinition("Mx", ProtocolHelpersCs.WriteSubscriptValue("T", "Ed"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteTEdExplanation, true);
            // The headers of the two interaction utilisations are the shared exploitation label
            // with " V+T" or " V+T+M" appended. They are not separate resource strings.
            TableColumnDefinition checkValueShearAndTorsion = new TableColumnDefinition("CheckValueShearAndTorsion", Resources.DictionaryConcreteResultsString_ConcreteExploitation + " V+T", new CheckValueConverter(), Resources.DictionaryConcreteResultsString_InteractionValueVTExplanation, true);
            TableColumnDefinition checkValueShearTorsionAndBending = new TableColumnDefinition("CheckValueShearTorsionAndBending", Resources.DictionaryConcreteResultsString_ConcreteExploitation + " V+T+M", new CheckValueConverter(), Resources.DictionaryConcreteResultsString_InteractionValueVTMExplanation, true);
            TableColumnDefinition checkValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            TableColumnDefinition limValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            // The result column passes null as the fourth argument and its explanation as the
            // fifth, unlike the other columns.
            TableColumnDefinition returnValue = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // Each force column gets a converter parameter, set after construction because the
            // constructor takes none. The parameters are N, My, Mz, Vz and Mx.
            n.ConverterParameter = "N";
            my.ConverterParameter = "My";
            mz.ConverterParameter = "Mz";
            // The shear column's parameter is "Vz", which differs from its key "Ved"; the other
            // four parameters equal their keys.
            ved.ConverterParameter = "Vz";
            mx.ConverterParameter = "Mx";

            // The column order here is the order in the protocol: forces first, then utilisations,
            // limit and result.
            var columns = new List<TableColumnDefinition>
            {
                n,
                my,
                mz,
                ved,
                mx,
                checkValueShearAndTorsion,
                checkValueShearTorsionAndBending,
                checkValue,
                limValue,
                returnValue,
            };
            // The row is a view model, not the result itself, because the forces sit in nested
            // objects. For example, N is read from Fd.N and VEd from shear.ved.
            List<object> objects = new List<object> { new HtmlTableSummaryInteractionEc2VM(actResult) };
            if (objects.Count == 0)
            {
                return null;
            }

            return new SimpleTable(objects, columns);
        }


        /// <summary>
        /// VM pro tabulku HtmlTableSummaryInteractionEc2
        /// </summary>
        class HtmlTableSummaryInteractionEc2VM
        {
            /// <summary>
            /// <see cref="IResULSInteractionOneCombiEC2"/>
            /// </summary>
            IResULSInteractionOneCombiEC2 actResult;

            /// <summary>
            /// Initializes a new instance of the <see cref="HtmlTableSummaryInteractionEc2VM"/> class.
            /// </summary>
            /// <param name="actResult"><see cref="IResULSInteractionOneCombiEC2"/></param>
            public HtmlTableSummaryInteractionEc2VM(IResULSInteractionOneCombiEC2 actResult)
            {
                // The view model holds only this reference and computes every property on each
                // read. When Fd is null, N, My, Mz and Mx all read 0.0, and a null shear makes Ved
                // 0.0. The four check values and Result are passed through from the result
                // unchanged, so they still show when the nested data is missing.
                this.actResult = actResult;
            }

            /// <summary>Gets N</summary>
            public double N => this.actResult.Fd != null ? this.actResult.Fd.N : 0.0;
            /// <summary>Gets My</summary>
            public double My => this.actResult.Fd != null ? this.actResult.Fd.My : 0.0;
            /// <summary>Gets Mz</summary>
            public double Mz => this.actResult.Fd != null ? this.actResult.Fd.Mz : 0.0;
            /// <summary>Gets Ved</summary>
            public double Ved => this.actResult.shear != null ? this.actResult.shear.ved : 0.0;
            /// <summary>Gets Mx</summary>
            public double Mx => this.actResult.Fd != null ? this.actResult.Fd.Mx : 0.0;
            /// <summary>Gets CheckValueShearAndTorsion</summary>
            public double CheckValueShearAndTorsion => this.actResult.CheckValueShearAndTorsion;
            /// <summary>Gets CheckValueShearTorsionAndBending</summary>
            public double CheckValueShearTorsionAndBending => this.actResult.CheckValueShearTorsionAndBending;
            /// <summary>Gets CheckValue</summary>
            public double CheckValue => this.actResult.CheckValue;
            /// <summary>Gets LimitCheckValue</summary>
            public double LimitCheckValue => this.actResult.LimitCheckValue;
            /// <summary>Gets Result</summary>
            public GALVENO.Results.Checks.CheckResult Result => this.actResult.Result;
        }
    }
}
