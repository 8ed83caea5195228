/*
 * Builds a one-row table of the concrete shear and torsion interaction check for a single
 * combination, using the result object given to the constructor directly as the row. Nine columns
 * show the shear and torsion resistances and their Rd,c-captioned counterparts, the two
 * interaction conditions, and the concrete exploitation, limit and check result. The same result
 * type feeds the longitudinal and shear reinforcement tables, which differ only in the columns
 * they define over it.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
  /// <summary>
  /// Trida reprezentuje tabulku pred obsahujici vysledky pro prvek konstrukce
  /// </summary>
  public class HtmlTableInteractionResultsConcreteSIA : HtmlTable
  {
    /// <summary>
    /// Aktualni vysledek pro kombinaci vnitrnich sil
    /// </summary>
    private IResULSInteractionOneCombiSIA actResult;

    /// <summary>
    /// inicializuje tabulku na zaklade pripraveneho vysledku
    /// </summary>
    /// <param name="actResult"></param>
    /// <param name="resources"></param>       
    public HtmlTableInteractionResultsConcreteSIA(IResULSInteractionOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
    {
      // The result is stored by reference and read only when Table() builds the row.
      this.actResult = actResult;
    }

    /// <summary>
    /// metoda provede inicializaci tabulky
    /// </summary>
    /// <returns></returns>
    public override SimpleTable Table()
    {

      // Shear columns use ForceConverter and torsion columns use BendMomentConverter, so each
      // resistance is shown in the unit family of its quantity.
      TableColumnDefinition colsVRd = new TableColumnDefinition("shear.vrdc", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd"), new ForceConverter(), Resources.DictionaryConcreteResultsSiaString_ShearVRdExplanation, true);
      
      TableColumnDefinition colsTRd = new TableColumnDefinition("torsion.trdc", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd"), new BendMomentConverter(), Resources.DictionaryConcreteResultsSiaString_TorsionTRdExplanation, true);
      
      TableColumnDefinition colsVrdMax = new TableColumnDefinition("shear.vrdmax", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,c"), new ForceConverter(), Resources.DictionaryConcreteResultsSiaString_ShearVRdcExplanation, true);
      
      TableColumnDefinition colsTrdMax = new TableColumnDefinition("torsion.trdmax", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd,c"), new BendMomentConverter(), Resources.DictionaryConcreteResultsSiaString_TorsionTRdcExplanation, true);
      
      // The "condition1" binding sits under the Eq_1 caption and "condition2" under Eq_2, so each
      // displayed equation shows its own value.
      TableColumnDefinition colsCondition1 = new TableColumnDefinition("condition1", Resources.DictionaryConcreteResultsSiaString_InteractionEq_1, new CheckValueConverter(), Resources.DictionaryConcreteResultsSiaString_InteractionEq_1Explanation, true);
      
      TableColumnDefinition colsCondition2 = new TableColumnDefinition("condition2", Resources.DictionaryConcreteResultsSiaString_InteractionEq_2, new CheckValueConverter(), Resources.DictionaryConcreteResultsSiaString_InteractionEq_2Explanation, true);
      
      // The suffixed keys CheckValueConcrete and ResultConcrete separate this table's check from
      // the CheckValueFstl/ResultFstl and CheckValueFstw/ResultFstw pairs on the same result type.
      // LimitCheckValue is the same key in all three tables.
      var colsCheckValue = new TableColumnDefinition("CheckValueConcrete", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);

      var colsLimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);

      var colsCheckResult = new TableColumnDefinition("ResultConcrete", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

      List<TableColumnDefinition> cols = new List<TableColumnDefinition>
      {
        colsVRd,
        colsTRd,
        colsVrdMax,
        colsTrdMax,
        colsCondition1,
        colsCondition2,
        colsCheckValue,
        colsLimitCheckValue,
        colsCheckResult,
      };

      List<object> rows = new List<object>();
      // The result itself is the single row, with no view-model wrapper, so every column key is
      // looked up on the IResULSInteractionOneCombiSIA object; a null result is still added as a
      // row.
      rows.Add(actResult);

      if (rows.Count == 0) return null;

      return new SimpleTable(rows, cols);
    }
  }
}
