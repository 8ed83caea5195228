/*
 * Builds the concrete-side table of the Eurocode 2 interaction check for one combination. It
 * covers the shear and torsion resistances, the two interaction conditions, and the exploitation,
 * limit and verdict. Unlike the summary table there is no row adapter; the result object itself is
 * the single row. Column keys such as "shear.vrdc" are dotted paths into the shear and torsion
 * sub-results.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using PrideZa.Translation;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    public class HtmlTableInteractionResultsConcreteEc2 : HtmlTable
    {
        /// <summary>
        /// Combination result, placed unchanged into the row list by Table.
        /// </summary>
        IResULSInteractionOneCombiEC2 actResult;

        public HtmlTableInteractionResultsConcreteEc2(IResULSInteractionOneCombiEC2 actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        /// <summary>
        /// The column keys must match member paths on IResULSInteractionOneCombiEC2.
        /// "CheckValueConcrete" and "ResultConcrete" are read from the result itself, not from the
        /// CheckValue and Result properties used by the summary table.
        /// </summary>
        public override GALVENO.UI.Common.HtmlProtocol.SimpleTable Table()
        {            
            TableColumnDefinition col_ShearVRdc = new TableColumnDefinition("shear.vrdc", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,c"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdcExplanation, true);
            // The torsion resistances use the bending-moment converter because they are moments.
            // The shear resistances use the force converter.
            TableColumnDefinition col_TorsionTRdc = new TableColumnDefinition("torsion.trdc", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd,c"), new BendMomentConverter(), Resources.DictionaryConcreteResultsEc2_TorsionTRdcExplanation, true);
            TableColumnDefinition col_ShearVRdMax = new TableColumnDefinition("shear.vrdmax", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,max"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdmaxExplanation, true);
            TableColumnDefinition col_TorsionTRdmax = new TableColumnDefinition("torsion.trdmax", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd,max"), new BendMomentConverter(), Resources.DictionaryConcreteResultsEc2_TorsionTRdmaxExplanation, true);
            TableColumnDefinition col_Condition2 = new TableColumnDefinition("condition2", Resources.DictionaryConcreteResultsEc2_InteractionEq_6_31, new CheckValueConverter(), Resources.DictionaryConcreteResultsEc2_InteractionEq_6_31Explanation, true);
            TableColumnDefinition col_Condition1 = new TableColumnDefinition("condition1", Resources.DictionaryConcreteResultsEc2_InteractionEq_6_29, new CheckValueConverter(), Resources.DictionaryConcreteResultsEc2_InteractionEq_6_29Explanation, true);
            TableColumnDefinition col_CheckValue = new TableColumnDefinition("CheckValueConcrete", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            TableColumnDefinition col_LimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            TableColumnDefinition col_Result = new TableColumnDefinition("ResultConcrete", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            List<TableColumnDefinition> definitions = new List<TableColumnDefinition>();
            definitions.Add(col_ShearVRdc);
            definitions.Add(col_TorsionTRdc);
            definitions.Add(col_ShearVRdMax);
            definitions.Add(col_TorsionTRdmax);
            // condition2, labelled with equation 6.31, is added before condition1, labelled 6.29.
            // The list order, not the declaration order, sets the column order.
            definitions.Add(col_Condition2);
            definitions.Add(col_Condition1);            
            definitions.Add(col_CheckValue);            
            definitions.Add(col_LimitCheckValue);
            definitions.Add(col_Result);

            List<object> itemSourceList = new List<object>();
            // The stored result is added as the only row, without wrapping or a null check.
            itemSourceList.Add(actResult);

            if (itemSourceList.Count == 0)
            {
                return null;
            }

            return new GALVENO.UI.Common.HtmlProtocol.SimpleTable(itemSourceList, definitions);
        }
    }
}
