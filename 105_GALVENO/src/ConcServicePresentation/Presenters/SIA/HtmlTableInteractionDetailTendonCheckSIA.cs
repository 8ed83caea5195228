/*
 * Builds a table of per-tendon check results. Table() defines eleven columns: tendon index, y and
 * z coordinates, added, total and limit strain, added, total and limit stress, exploitation and
 * check result. It wraps each tendon result from the list given to the constructor in a
 * TendonResultCheckPointVM row. The list is only stored at construction and is read each time
 * Table() runs, and an empty list yields null instead of a table.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
  /// <summary>
  /// Trida reprezentuje tabulku pred obsahujici vysledky pro prvek konstrukce
  /// </summary>
  public class HtmlTableInteractionDetailTendonCheckSIA : HtmlTable
  {
    /// <summary>
    /// Aktualni vysledek pro kombinaci vnitrnich sil
    /// </summary>
    private List<IResultComponentBase> actResult;

    /// <summary>
    /// inicializuje tabulku na zaklade pripraveneho vysledku
    /// </summary>
    /// <param name="actResult"></param>
    /// <param name="resources"></param>       
    public HtmlTableInteractionDetailTendonCheckSIA(List<IResultComponentBase> actResult, ResourceDictionary resources) : base(resources)
    {
      // Only the reference is kept, so elements added to or removed from the list before Table()
      // is called change the rows it produces.
      this.actResult = actResult;
    }

    /// <summary>
    /// metoda provede inicializaci tabulky
    /// </summary>
    /// <returns></returns>
    public override SimpleTable Table()
    {        
      // The index column has no unit converter and passes "Tendon" as its converter parameter.
      // Like the check result column, it puts the explanation fifth, after a null, while the unit
      // columns put it fourth followed by true.
      TableColumnDefinition colsYTendon = new TableColumnDefinition("Index", Resources.DictionaryConcreteResultsString_ConcreteTendon, null, null, Resources.DictionaryConcreteResultsString_ExplanationConcreteTendon)
      {
        ConverterParameter = "Tendon"
      };
      var colsYi = new TableColumnDefinition("Yi", ProtocolHelpersCs.WriteSubscriptValue("y", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationYiCoordination, true);

      var colsZi = new TableColumnDefinition("Zi", ProtocolHelpersCs.WriteSubscriptValue("z", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationZiCoordination, true);

      // ConvertValueNaN2Hyphen is set on the added and total strain and stress columns but not on
      // the two limit columns, so only the former opt into that NaN handling.
      var colsDeltaEpsNed = new TableColumnDefinition("AddStrain", ProtocolHelpersCs.WriteSubscriptValue("Δε", "Vd+Td"), new StrainConverter(), Resources.DictionaryConcreteResultsString_InteractionDeltaEpsExplanation, true)
      {
        ConvertValueNaN2Hyphen = true,
      };

      var colsEps = new TableColumnDefinition("Strain", "ε", new StrainConverter(), Resources.DictionaryConcreteResultsString_InteractionEpsExplanation, true)
      {
        ConvertValueNaN2Hyphen = true,
      };

      var colsEpsLim = new TableColumnDefinition("LimStrain", ProtocolHelpersCs.WriteSubscriptValue("ε", "lim"), new StrainConverter(), Resources.DictionaryConcreteResultsString_InteractionEpslimExplanation, true);

      var colsDeltaSigmaNed = new TableColumnDefinition("AddStress", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "Vd+Td"), new StressConverter(), Resources.DictionaryConcreteResultsString_InteractionDeltaSigmaExplanation, true)
      {
        ConvertValueNaN2Hyphen = true,
      };

      var colsSigma = new TableColumnDefinition("Stress", "σ", new StressConverter(), Resources.DictionaryConcreteResultsString_InteractionSigmaExplanation, true)
      {
        ConvertValueNaN2Hyphen = true,
      };

      var colsSigmaLim = new TableColumnDefinition("LimStress", ProtocolHelpersCs.WriteSubscriptValue("σ", "lim"), new StressConverter(), Resources.DictionaryConcreteResultsString_InteractionSigmalimExplanation, true);

      var colsCheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);

      var colsCheckResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

      // The list order is the column order handed to SimpleTable: coordinates first, then the
      // strain triple, the stress triple, and the check columns last.
      List<TableColumnDefinition> cols = new List<TableColumnDefinition>
      {
        colsYTendon,
        colsYi,
        colsZi,
        colsDeltaEpsNed,
        colsEps,
        colsEpsLim,
        colsDeltaSigmaNed,
        colsSigma,
        colsSigmaLim,
        colsCheckValue,
        colsCheckResult,
      };

      List<object> rows = new List<object>();

      // The loop variable's declared type casts each element, so every entry must implement
      // IResultTendonComponent or the loop throws InvalidCastException; a null list throws before
      // any row is built.
      foreach (IResultTendonComponent actRes in actResult)
      {
        rows.Add(new TendonResultCheckPointVM(actRes));
      }

      // With no tendon results there are no rows and null is returned, so callers must handle a
      // missing table.
      if (rows.Count == 0) return null;

      return new SimpleTable(rows, cols);
    }
  }
}
