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
  public class HtmlTableSummaryInteractionSIA : HtmlTable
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
    public HtmlTableSummaryInteractionSIA(IResULSInteractionOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
    {
      this.actResult = actResult;
    }

    /// <summary>
    /// metoda provede inicializaci tabulky
    /// </summary>
    /// <returns></returns>
    public override SimpleTable Table()
    {

      var colsN = new TableColumnDefinition("N", ProtocolHelpersCs.WriteSubscriptValue("N", "d"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteNEdExplanation, true);        
      
      var colsMy = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "dy"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteMEydExplanation, true);
      
      var colsMz = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "dz"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteMEzdExplanation, true);

      var colsVed = new TableColumnDefinition("Ved", ProtocolHelpersCs.WriteSubscriptValue("V", "d"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteVEdExplanation, true);

      // Torsion is bound to Mx but captioned T_d, since torsion is the moment about the x axis.
      var colsMx = new TableColumnDefinition("Mx", ProtocolHelpersCs.WriteSubscriptValue("T", "d"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteTEdExplanation, true);

      var colsCheckValueShearAndTorsion = new TableColumnDefinition("CheckValueShearAndTorsion", Resources.DictionaryConcreteResultsString_ConcreteExploitation + " V+T", new CheckValueConverter(), Resources.DictionaryConcreteResultsString_InteractionValueVTExplanation, true);
      
      var colsCheckValueShearTorsionAndBending = new TableColumnDefinition("CheckValueShearTorsionAndBending", Resources.DictionaryConcreteResultsString_ConcreteExploitation + " V+T+M", new CheckValueConverter(), Resources.DictionaryConcreteResultsString_InteractionValueVTMExplanation, true);

      var colsCheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);

      var colsLimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);

      var colsCheckResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

      List<TableColumnDefinition> cols = new List<TableColumnDefinition>
      {
        colsN,
        colsMy,
        colsMz,
        colsVed,
        colsMx,
        colsCheckValueShearAndTorsion,
        colsCheckValueShearTorsionAndBending,
        colsCheckValue,
        colsLimitCheckValue,
        colsCheckResult,
      };

      // Converter parameters are set after the list is built; this works because the list holds
      // the same column objects. They name the force component each converter formats.
      colsN.ConverterParameter = "N";
      // The shear column is tagged "Vz", so its values are formatted as the z shear component.
      colsVed.ConverterParameter = "Vz";
      colsMx.ConverterParameter = "Mx";
      colsMy.ConverterParameter = "My";
      colsMz.ConverterParameter = "Mz";

      List<object> rows = new List<object>();

      // Wrapping in the view model turns a missing Fd or shear into zeros instead of a null
      // reference when cells are read.
      rows.Add(new HtmlTableSummaryInteractionSIAVM(actResult));

      // One row is always added just above, so this never returns null.
      if (rows.Count == 0) return null;

      return new SimpleTable(rows, cols);
    }

    /// <summary>
    /// ViewModel that represents the HtmlTableSummaryInteractionSIA table
    /// </summary>
    private class HtmlTableSummaryInteractionSIAVM
    {
      /// <summary>
      /// Aktualni vysledek pro kombinaci vnitrnich sil
      /// </summary>
      private IResULSInteractionOneCombiSIA actResult;

      /// <summary>
      /// inicializuje tabulku na zaklade pripraveneho vysledku
      /// </summary>
      /// <param name="actResult"></param>       
      public HtmlTableSummaryInteractionSIAVM(IResULSInteractionOneCombiSIA actResult)
      {
        this.actResult = actResult;
      }

      /// <summary>
      /// Gets the N force in design resistances (Nd)
      /// </summary>
      public double N
      {
        // A missing design force set gives 0 in the row, so a blank force state looks like zero
        // load in the report.
        get { return actResult.Fd != null ? actResult.Fd.N : 0; }
      }

      /// <summary>
      /// Gets the bending moment around local y axis (My) in design resistances (Md)
      /// </summary>
      public double My
      {
        get { return actResult.Fd != null ? actResult.Fd.My : 0; }
      }

      /// <summary>
      /// Gets the bending moment around local z axis (Mz) in design resistances (Md)
      /// </summary>
      public double Mz
      {
        get { return actResult.Fd != null ? actResult.Fd.Mz : 0; }
      }

      /// <summary>
      /// Gets the Shear of the strut in design resistances (Vd)
      /// </summary>
      public double Ved
      {
        // Vd comes from the shear result rather than from Fd, so it can be 0 even when Fd holds
        // forces.
        get { return actResult.shear != null ? actResult.shear.ved : 0; }
      }

      /// <summary>
      /// Gets the monent around local x axis (Ml) in design resistances (Md)
      /// </summary>
      public double Mx
      {
        // Torsion is read from Fd.Mx, the moment about the x axis.
        get { return actResult.Fd != null ? actResult.Fd.Mx : 0; }
      }

      /// <summary>
      /// Gets the CheckValue for shear capcity.
      /// </summary>
      public double CheckValueShearAndTorsion
      {
        // The check values pass straight through, with no null guard on actResult.
        get { return actResult.CheckValueShearAndTorsion; }
      }

      /// <summary>
      /// Gets the CheckValue for shear, torsion, a bending capcity.
      /// </summary>
      public double CheckValueShearTorsionAndBending
      {
        get { return actResult.CheckValueShearTorsionAndBending; }
      }

      /// <summary>
      /// Gets the double value representing the CheckValue of the ultimate state limit.
      /// </summary>
      public double CheckValue
      {
        // CheckValue is the overall utilisation and LimitCheckValue the threshold it is compared
        // with, giving Result.
        get { return actResult.CheckValue; }
      }

      /// <summary>
      /// Gets the double value representing the LimitCheckValue of the ultimate state limit.
      /// </summary>
      public double LimitCheckValue
      {
        get { return actResult.LimitCheckValue; }
      }

      /// <summary>
      /// Gets the enum value representing the check result of the ultimate state limit.
      /// </summary>
      public GALVENO.Results.Checks.CheckResult Result
      {
        get { return actResult.Result; }
      }
    }
  }
}
