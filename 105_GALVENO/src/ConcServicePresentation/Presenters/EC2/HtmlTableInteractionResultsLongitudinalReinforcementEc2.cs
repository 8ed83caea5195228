/*
 * Builds a one-row protocol table for the longitudinal-reinforcement part of an EC2 ULS
 * interaction check of one combination. The constructor only stores the result. Table then defines
 * six columns in a fixed order: Asl, Fsl, Fsl,lim, utilisation, limit utilisation and check
 * result. It wraps the stored result as the single row of a SimpleTable. Whether the result
 * carries a check angle decides which resource set supplies the first three explanations.
 */
namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    using System.Collections.Generic;

    using CI.Common.General.Functions;
    using CI.Common.UnitConverters;
    using GALVENO.Services.Concrete.ServicePoint.Results;
    using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using GALVENO.UI.Concrete.ServicePoint.Properties;
    using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
    using System.Windows;

    /// <summary>
    /// Html Tabulka výsledků interakce - podélná výztuž
    /// <para>HtmlTableInteractionResultsLongitudinalReinforcementEc2.cs</para>
    /// </summary>
    public class HtmlTableInteractionResultsLongitudinalReinforcementEc2 : HtmlTable
    {
        /// <summary>
        /// <see cref="IResULSInteractionOneCombiEC2"/>
        /// </summary>
        IResULSInteractionOneCombiEC2 actResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlTableInteractionResultsLongitudinalReinforcementEc2"/> class.
        /// </summary>
        /// <param name="actResult"><see cref="IResULSInteractionOneCombiEC2"/></param>
        /// <param name="resources"><see cref="ResourceDictionary"/></param>
        public HtmlTableInteractionResultsLongitudinalReinforcementEc2(IResULSInteractionOneCombiEC2 actResult, ResourceDictionary resources):
            base(resources)
        {
            // Table reads CheckAngle from this reference without a null check, so a null result is
            // not rejected here and fails only when the table is built.
            this.actResult = actResult;
        }

        /// <summary>
        /// Vypíše tabulku do protokolu
        /// </summary>
        /// <returns><see cref="SimpleTable"/></returns>
        public override SimpleTable Table()
        {
            // When a check angle is present, the Asl, Fsl and Fsl,lim explanations come from the
            // UI project's Resources; without one they come from PrideZa.Translation.Resources.
            // The keys, symbols and converters are the same in both cases.
            var hasCheckAngle = this.actResult.CheckAngle.HasValue;
            // The first argument is the key of the value the column shows. The header symbol is
            // built as A with subscript sl.
            var asl = new TableColumnDefinition("asl", ProtocolHelpersCs.WriteSubscriptValue("A", "sl"), new PLLConverter(), hasCheckAngle ? Resources.InteractionAslExplanation : PrideZa.Translation.Resources.DictionaryConcreteResultsString_InteractionAslExplanation, true);
            var fsl = new TableColumnDefinition("fstl", ProtocolHelpersCs.WriteSubscriptValue("F", "sl"), new ForceConverter(), hasCheckAngle ? Resources.InteractionFslExplanation : PrideZa.Translation.Resources.DictionaryConcreteResultsString_InteractionFslExplanation, true);
            var fslLim = new TableColumnDefinition("fstlmax", ProtocolHelpersCs.WriteSubscriptValue("F", "sl,lim"), new ForceConverter(), hasCheckAngle ? Resources.InteractionFsllimExplanation : PrideZa.Translation.Resources.DictionaryConcreteResultsString_InteractionFsllimExplanation, true);
            // The utilisation and limit columns use the same CheckValueConverter, so both values
            // are formatted alike and can be compared side by side.
            var checkValue = new TableColumnDefinition("CheckValueFstl", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            var limValue = new TableColumnDefinition("LimitCheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            // Unlike the other columns, the check-result column passes null in the fourth position
            // and its explanation in the fifth.
            var returnValue = new TableColumnDefinition("ResultFstl", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // The order of this list is the order of the columns in the protocol.
            var columns = new List<TableColumnDefinition>
            {
                asl,
                fsl,
                fslLim,
                checkValue,
                limValue,
                returnValue,
            };
            // The stored result itself is the only row, so the column keys above refer to its
            // members directly, with no view model in between.
            List<object> objects = new List<object> { actResult };
            if (objects.Count == 0)
            {
                return null;
            }

            return new SimpleTable(objects, columns);
        }
    }
}
