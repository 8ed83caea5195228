/*
 * Builds a one-row protocol table for the shear-reinforcement part of an EC2 ULS interaction check
 * of one combination. It follows the same pattern as the longitudinal table: the constructor
 * stores the result, and Table defines six columns for asw, Fsw, Fsw,lim, utilisation, limit
 * utilisation and check result. The stored result is the single row of a SimpleTable. A check
 * angle on the result switches the first three explanations to another resource set.
 */
namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    using System.Collections.Generic;

    using CI.Common.UnitConverters;
    using GALVENO.Services.Concrete.ServicePoint.Results;
    using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using GALVENO.UI.Concrete.ServicePoint.Properties;
    using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
    using System.Windows;

    /// <summary>
    /// Html Tabulka výsledků interakce - smyková výztuž
    /// <para>HtmlTableInteractionResultsShearReinforcementEc2.cs</para>
    /// </summary>
    public class HtmlTableInteractionResultsShearReinforcementEc2 : HtmlTable
    {
        /// <summary>
        /// <see cref="IResULSInteractionOneCombiEC2"/>
        /// </summary>
        IResULSInteractionOneCombiEC2 actResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlTableInteractionResultsShearReinforcementEc2"/> class.
        /// </summary>
        /// <param name="actResult"><see cref="IResULSInteractionOneCombiEC2"/></param>
        /// <param name="resources"><see cref="ResourceDictionary"/></param>
        public HtmlTableInteractionResultsShearReinforcementEc2(IResULSInteractionOneCombiEC2 actResult, ResourceDictionary resources):
            base(resources)
        {
            // The reference is not checked for null here; Table dereferences it at once through
            // CheckAngle.
            this.actResult = actResult;
        }

        /// <summary>
        /// Vypíše tabulku do protokolu
        /// </summary>
        /// <returns><see cref="SimpleTable"/></returns>
        public override SimpleTable Table()
        {
            // A present check angle selects the asw, Fsw and Fsw,lim explanations from the UI
            // project's Resources, otherwise from PrideZa.Translation.Resources. The keys do not
            // change.
            var hasCheckAngle = this.actResult.CheckAngle.HasValue;
            // The symbol uses a lowercase a with subscript sw, and the column uses PLL_LConverter
            // rather than the PLLConverter of the longitudinal table.
            var asl = new TableColumnDefinition("asw", ProtocolHelpersCs.WriteSubscriptValue("a", "sw"), new PLL_LConverter(), hasCheckAngle ? Resources.InteractionAswExplanation : PrideZa.Translation.Resources.DictionaryConcreteResultsString_InteractionAswExplanation, true);
            // Only this column sets ConvertValueNaN2Hyphen, so a NaN Fsw is shown as a hyphen; the
            // other columns get no such handling.
            var fsl = new TableColumnDefinition("fstw", ProtocolHelpersCs.WriteSubscriptValue("F", "sw"), new ForceConverter(), hasCheckAngle ? Resources.InteractionFswExplanation : PrideZa.Translation.Resources.DictionaryConcreteResultsString_InteractionFswExplanation, true) { ConvertValueNaN2Hyphen = true };
            var fslLim = new TableColumnDefinition("fstwmax", ProtocolHelpersCs.WriteSubscriptValue("F", "sw,lim"), new ForceConverter(), hasCheckAngle ? Resources.InteractionFswlimExplanation : PrideZa.Translation.Resources.DictionaryConcreteResultsString_InteractionFswlimExplanation, true);
            // The keys CheckValueFstw and ResultFstw are specific to shear reinforcement, while
            // LimitCheckValue is shared with the other interaction tables.
            var checkValue = new TableColumnDefinition("CheckValueFstw", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            var limValue = new TableColumnDefinition("LimitCheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            // As in the other tables, the result column passes null as the fourth argument and its
            // explanation as the fifth.
            var returnValue = new TableColumnDefinition("ResultFstw", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            var columns = new List<TableColumnDefinition>
            {
                asl,
                fsl,
                fslLim,
                checkValue,
                limValue,
                returnValue,
            };
            // The single row is the result object itself, so each key above names a member read
            // from it directly.
            List<object> objects = new List<object> { actResult };
            if (objects.Count == 0)
            {
                return null;
            }

            return new SimpleTable(objects, columns);
        }
    }
}
