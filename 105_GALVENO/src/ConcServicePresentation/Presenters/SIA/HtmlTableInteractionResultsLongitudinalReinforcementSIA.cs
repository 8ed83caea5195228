/*
 * Builds a one-row table of the longitudinal reinforcement check for one combination, using the
 * stored result object directly as the row. Its six columns show the reinforcement area, the
 * longitudinal force and its limit, and the exploitation, limit and check result, the last three
 * read through the Fstl-suffixed keys.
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
  public class HtmlTableInteractionResultsLongitudinalReinforcementSIA : HtmlTable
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
    public HtmlTableInteractionResultsLongitudinalReinforcementSIA(IResULSInteractionOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
    {
      // Only the reference is stored; Table() reads the result when it is called.
      this.actResult = actResult;
    }

    /// <summary>
    /// metoda provede inicializaci tabulky
    /// </summary>
    /// <returns></returns>
    public override SimpleTable Table()
    {

      TableColumnDefinition colsAsl = new TableColumnDefinition("asl", ProtocolHelpersCs.WriteSubscriptValue("A", "sl"), new PLLConverter(), Resources.DictionaryConcreteResultsString_InteractionAslExplanation, true);

      // The force and its limit both use ForceConverter, so the two values are shown in the same
      // unit and can be compared side by side.
      TableColumnDefinition colsFstl = new TableColumnDefinition("fstl", ProtocolHelpersCs.WriteSubscriptValue("F", "sl"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionFslExplanation, true);

      TableColumnDefinition colsFstlmax = new TableColumnDefinition("fstlmax", ProtocolHelpersCs.WriteSubscriptValue("F", "sl,lim"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionFsllimExplanation, true);

      // CheckValueFstl and ResultFstl pick the longitudinal reinforcement check from a result type
      // that also carries the concrete and shear-reinforcement checks. LimitCheckValue is shared
      // with those tables.
      var colsCheckValue = new TableColumnDefinition("CheckValueFstl", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);

      var colsLimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);

      var colsCheckResult = new TableColumnDefinition("ResultFstl", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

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
      // Exactly one row is added, even for a null result, so the table always has a single row
      // over six columns.
      rows.Add(actResult);

      if (rows.Count == 0) return null;

      return new SimpleTable(rows, cols);
    }
  }
}
