/*
 * Builds the one-row interaction summary table for a slab under an EC2 ULS check of one
 * combination. Beside N, My and VEd, it shows the shear resistances VRd,c and VRd,max, then one
 * combined utilisation, the overall utilisation, its limit and the result. Table builds nine
 * columns, sets converter parameters on the three force columns, and uses a private view model as
 * the only row. The view model reads the nested force and shear data and falls back to zero when
 * they are missing. A check angle on the result changes the combined utilisation's header and
 * explanation.
 */
namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    using System.Collections.Generic;

    using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using GALVENO.UI.Concrete.ServicePoint.Properties;

    using CI.Common.UnitConverters;
    using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
    using System.Windows;

    /// <summary>
    /// Html Tabulka výsledků interakce pro desku
    /// <para>HtmlTableSummaryInteractionSlabEc2.cs</para>
    /// </summary>
    public class HtmlTableSummaryInteractionSlabEc2 : HtmlTable
    {
        /// <summary>
        /// <see cref="IResULSInteractionOneCombiEC2"/>
        /// </summary>
        IResULSInteractionOneCombiEC2 actResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlTableSummaryInteractionSlabEc2"/> class.
        /// </summary>
        /// <param name="actResult"><see cref="IResULSInteractionOneCombiEC2"/></param>
        /// <param name="resources"><see cref="ResourceDictionary"/></param>
        public HtmlTableSummaryInteractionSlabEc2(IResULSInteractionOneCombiEC2 actResult, ResourceDictionary resources) : base(resources)
        {
            // The result is stored without a null check; Table reads CheckAngle from it first, so
            // it must be non-null by then.
            this.actResult = actResult;
        }

        /// <summary>
        /// Vypíše tabulku do protokolu
        /// </summary>
        /// <returns><see cref="SimpleTable"/></returns>
        public override SimpleTable Table()
        {
            // This flag affects only the combined utilisation column. The other explanations
            // always come from PrideZa.Translation.Resources.
            var hasCheckAngle = this.actResult.CheckAngle.HasValue;
            // The keys match the properties of HtmlTableSummaryInteractionSlabEc2VM. Compared with
            // the member summary, Mz and torsion are left out and the two shear resistances are
            // added.
            TableColumnDefinition n = new TableColumnDefinition("N", ProtocolHelpersCs.WriteSubscriptValue("N", "Ed"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteNEdExplanation, true);
            TableColumnDefinition my = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "Edy"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteMEydExplanation, true);
            TableColumnDefinition ved = new TableColumnDefinition("Ved", ProtocolHelpersCs.WriteSubscriptValue("V", "Ed"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteVEdExplanation, true);
            // VRd,c and VRd,max are shear results, not forces from Fd, so the view model reads
            // them from the shear object.
            TableColumnDefinition vrdc = new TableColumnDefinition("Vrdc", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,c"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_ShearVRdcExplanation, true);
            TableColumnDefinition vrdmax = new TableColumnDefinition("Vrdmax", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,max"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsEc2_ShearVRdmaxExplanation, true);
            // The key stays CheckValueShearTorsionAndBending in both cases. With a check angle the
            // header gets " V+M" and the explanation comes from the UI project's Resources;
            // without one it gets " V+T+M" and the PrideZa.Translation explanation.
            TableColumnDefinition checkValueShearTorsionAndBending = new TableColumnDefinition("CheckValueShearTorsionAndBending", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation + (hasCheckAngle ? " V+M" : " V+T+M"), new CheckValueConverter(), hasCheckAngle ? Resources.InteractionValueVMExplanation : PrideZa.Translation.Resources.DictionaryConcreteResultsString_InteractionValueVTMExplanation, true);
            TableColumnDefinition checkValue = new TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            TableColumnDefinition limValue = new TableColumnDefinition("LimitCheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            // The result column passes null as the fourth argument and its explanation as the
            // fifth.
            TableColumnDefinition returnValue = new TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // Only N, My and VEd get converter parameters; the resistance columns and the
            // utilisation columns are left without one.
            n.ConverterParameter = "N";
            my.ConverterParameter = "My";
            // As in the member summary, the shear column passes "Vz" as its parameter, not its key
            // "Ved".
            ved.ConverterParameter = "Vz";

            // This order is the protocol column order: actions, resistances, utilisations, limit
            // and result.
            var columns = new List<TableColumnDefinition>
            {
                n,
                my,
                ved,
                vrdc,
                vrdmax,
                checkValueShearTorsionAndBending,
                checkValue,
                limValue,
                returnValue,
            };
            // The view model is the single row because VEd, VRd,c and VRd,max sit in the nested
            // shear object and N and My in Fd.
            List<object> objects = new List<object> { new HtmlTableSummaryInteractionSlabEc2VM(actResult) };
            if (objects.Count == 0)
            {
                return null;
            }

            return new SimpleTable(objects, columns);
        }

        /// <summary>
        /// VM pro <see cref="HtmlTableSummaryInteractionSlabEc2"/>
        /// </summary>
        class HtmlTableSummaryInteractionSlabEc2VM
        {
            /// <summary>
            /// <see cref="IResULSInteractionOneCombiEC2"/>
            /// </summary>
            IResULSInteractionOneCombiEC2 actResult;

            /// <summary>
            /// Initializes a new instance of the <see cref="HtmlTableSummaryInteractionSlabEc2VM"/> class.
            /// </summary>
            /// <param name="actResult"><see cref="IResULSInteractionOneCombiEC2"/></param>
            public HtmlTableSummaryInteractionSlabEc2VM(IResULSInteractionOneCombiEC2 actResult)
            {
                // Every property is computed on each read. A null Fd makes N and My 0.0, and a
                // null shear makes Ved, Vrdc and Vrdmax 0.0. The check values and Result come
                // straight from the result, so a row with missing shear data still shows its
                // utilisation.
                this.actResult = actResult;
            }

            /// <summary>Gets N</summary>
            public double N => this.actResult.Fd != null ? this.actResult.Fd.N : 0.0;
            /// <summary>Gets My</summary>
            public double My => this.actResult.Fd != null ? this.actResult.Fd.My : 0.0;
            /// <summary>Gets Ved</summary>
            public double Ved => this.actResult.shear != null ? this.actResult.shear.ved : 0.0;
            /// <summary>Gets Vrdc</summary>
            public double Vrdc => this.actResult.shear != null ? this.actResult.shear.vrdc : 0.0;
            /// <summary>Gets Vrdmax</summary>
            public double Vrdmax => this.actResult.shear != null ? this.actResult.shear.vrdmax : 0.0;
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
