/*
 * Builds the HTML protocol table of loads and stiffness coefficients for a list of stiffness
 * results, with one StiffnessLoadingVM row per result and index. Table defines seven columns. It
 * then adds an index-0 row for every result, followed by an index-1 row for every result, so the
 * two kinds of row are grouped rather than interleaved. The longTerm flag chooses the subscript of
 * the β and ζ headers and the ζ explanation text, and it is passed on to every row.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;
using System.Windows;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.ConcServicePresentation.Presenters
{
   public class HtmlTableStiffnessLoading: HtmlTable
   {
      private readonly IList<ResSLSStiffnessOneCombi> resSLSStiffnessOneCombiList;
      private readonly bool longTerm;


      /// <summary>
      /// The list is stored as given; a null list fails only when Table reads its Count.
      /// </summary>
      public HtmlTableStiffnessLoading(ResourceDictionary resources, IList<ResSLSStiffnessOneCombi> resSLSStiffnessOneCombiList, bool longTerm)
         :base(resources)
      {
         this.resSLSStiffnessOneCombiList = resSLSStiffnessOneCombiList;
         this.longTerm = longTerm;
      }

      public override SimpleTable Table()
      {
         // Subscript shared by the β and ζ headers: "lt" when longTerm is true, "st" otherwise.
         string betaString = longTerm ? "lt" : "st";

         var combiTypeColumn = new TableColumnDefinition("CombiType", Resources.Combination_Type,
            null, Resources.Combination_Type, true);

         var normalForceColumn = new TableColumnDefinition("N", "N",
            new CI.Common.UnitConverters.ForceConverter(), Resources.NormalForceSelectedCombination, true);

         var bendingMomentYaxisColumn = new TableColumnDefinition("My",
            ProtocolHelpersCs.WriteSubscriptValue("M", "y"),
            new CI.Common.UnitConverters.BendMomentConverter(), Resources.BendingMomentYaxis, true);

         var bendingMomentZaxisColumn = new TableColumnDefinition("Mz",
            ProtocolHelpersCs.WriteSubscriptValue("M", "z"),
            new CI.Common.UnitConverters.BendMomentConverter(), Resources.BendingMomentZaxis, true);

         var betaColumn = new TableColumnDefinition("Beta",
            ProtocolHelpersCs.WriteSubscriptValue("β", betaString),
           new CI.Common.UnitConverters.CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_StiffnessBetaCoefficient, true);

         var sigmaSsColumn = new TableColumnDefinition("Sigma_s",
            ProtocolHelpersCs.WriteSubscriptValue("σ", "s"),
            new CI.Common.UnitConverters.StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_StiffnessSigmaSsExplanation, true);

         var zetaColumn = new TableColumnDefinition("Zeta",
            ProtocolHelpersCs.WriteSubscriptValue("ζ", betaString),
            new CI.Common.UnitConverters.CoeffConverter(), longTerm ? Resources.StiffnessDistributionCoefficientLongTerm :
            Resources.StiffnessDistributionCoefficientShortTerm , true);
         
         // Converter parameters are set only on the force and moment columns, and each one equals
         // its column key.
         normalForceColumn.ConverterParameter = "N";
         bendingMomentYaxisColumn.ConverterParameter = "My";
         bendingMomentZaxisColumn.ConverterParameter = "Mz";

         var lst = new List<TableColumnDefinition>(){combiTypeColumn, normalForceColumn, bendingMomentYaxisColumn, bendingMomentZaxisColumn,  betaColumn, sigmaSsColumn, zetaColumn };

         // Example with two results r0 and r1: the rows come out in the order r0 with index 0, r1
         // with index 0, r0 with index 1, r1 with index 1.
         var lVmList= new List<object>();
         for (int i = 0; i < resSLSStiffnessOneCombiList.Count; i++)
         {
            lVmList.Add(new StiffnessLoadingVM( resSLSStiffnessOneCombiList[i], 0, longTerm));
         }

         for (int i = 0; i < resSLSStiffnessOneCombiList.Count; i++)
         {
            lVmList.Add(new StiffnessLoadingVM(resSLSStiffnessOneCombiList[i], 1, longTerm));
         }


         // An empty result list yields no rows, and the method then returns null instead of an
         // empty table, so callers must handle null.
         if (lVmList.Count == 0) return null;
         return new SimpleTable(lVmList, lst);
      }
   }
}
