/*
 * Builds a one-row table of the shear reinforcement check for one combination, with the stored
 * result object itself as the row. It mirrors the longitudinal reinforcement table column for
 * column, but binds the asw, fstw and fstwmax keys and the Fstw-suffixed check keys.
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
  public class HtmlTableInteractionResultsShearReinforcementSIA : HtmlTable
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
    public HtmlTableInteractionResultsShearReinforcementSIA(IResULSInteractionOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
    {
      // The result is kept by reference and read when Table() runs.
      this.actResult = actResult;
    }

    /// <summary>
    /// metoda provede inicializaci tabulky
    /// </summary>
    /// <returns></returns>
    public override SimpleTable Table()
    {
      // The variables keep the longitudinal names colsAsl, colsFstl and colsFstlmax, while the
      // keys and captions are the shear-reinforcement ones. The area column uses PLL_LConverter
      // here instead of PLLConverter.
      TableColumnDefinition colsAsl = new TableColumnDefinition("asw", ProtocolHelpersCs.WriteSubscriptValue("a", "sw"), new PLL_LConverter(), Resources.DictionaryConcreteResultsString_InteractionAswExplanation, true);

      // Unlike the longitudinal table, this force column sets ConvertValueNaN2Hyphen; the limit
      // column beside it does not.
      TableColumnDefinition colsFstl = new TableColumnDefinition("fstw", ProtocolHelpersCs.WriteSubscriptValue("F", "sw"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionFswExplanation, true)
      {
        ConvertValueNaN2Hyphen = true,
      };

      TableColumnDefinition colsFstlmax = new TableColumnDefinition("fstwmax", ProtocolHelpersCs.WriteSubscriptValue("F", "sw,lim"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionFswlimExplanation, true);

      // CheckValueFstw and ResultFstw select this table's check on the shared result type.
      // LimitCheckValue uses the same key as the concrete and longitudinal tables.
      var colsCheckValue = new TableColumnDefinition("CheckValueFstw", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);

      var colsLimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);

      var colsCheckResult = new TableColumnDefinition("ResultFstw", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

      List<TableColumnDefinition> cols = new List<TableColumnDefinition>
      {
        colsAsl,
        colsFstl,
        colsFstlmax,
        colsCheckValue,
        colsLimitCheckValue,
        colsCheckResult,
      };

      List<object> rows = new List<object>();
      // A single row is always added, so the table has one row over six columns regardless of the
      // result.
      rows.Add(actResult);

      if (rows.Count == 0) return null;

      return new SimpleTable(rows, cols);
    }
  }
}
