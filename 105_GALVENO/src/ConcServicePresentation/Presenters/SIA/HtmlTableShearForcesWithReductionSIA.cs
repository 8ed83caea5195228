/*
 * Builds a one-row protocol table for one SIA shear result with two action columns, the reduced
 * design force V_d,red and the total V_d,tot, followed by the resistances V_Rd,c, V_Rd,s and V_Rd.
 * The result object is the only row; each column key selects a value and a force converter formats
 * it, with headers and explanations taken from the translation resources.
 */
namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
   using CI.Common.UnitConverters;
   using GALVENO.UI.Common.HtmlProtocol;
   using GALVENO.UI.Common.HtmlProtocol.Helpers;
   using PrideZa.Translation;
   using System;
   using System.Collections.Generic;
   using System.Windows;
   using static CI.Math.Basic.BasicConstants;

   using GALVENO.Services.Concrete.ServicePoint.Results.SIA;

   public class HtmlTableShearForcesWithReductionSIA : HtmlTable
   {
      /// <summary>
      /// Shear result of one combination, used as the table's single row.
      /// </summary>
      private IResULSShearOneCombiSIA actResult;

      public HtmlTableShearForcesWithReductionSIA(IResULSShearOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
      {
         this.actResult = actResult;
      }

      #region HtmlTable

      public override SimpleTable Table()
      {
         var colVed = new TableColumnDefinition(
            "ved", 
            ProtocolHelpersCs.WriteSubscriptValue("V", "d,red"), 
            new ForceConverter(),
            PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearVEdredExplanation);

         // The key ved_notreduced gives the total force, while the key ved holds the reduced one.
         var colVedNotReduced = new TableColumnDefinition(
            "ved_notreduced",
            ProtocolHelpersCs.WriteSubscriptValue("V", "d,tot"),
            new ForceConverter(),
            PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearVEdtotExplanation);

         // As in the unreduced table, the key vrdmax carries the V_Rd,c header.
         var colVrdmax = new TableColumnDefinition(
            "vrdmax",
            ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,c"),
            new ForceConverter(),
            PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearVRdcExplanation);

         var colVrds = new TableColumnDefinition(
            "vrds",
            ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,s"),
            new ForceConverter(),
            PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearVRdsExplanation);

         var colVrd = new TableColumnDefinition(
            "vrd",
            ProtocolHelpersCs.WriteSubscriptValue("V", "Rd"),
            new ForceConverter(),
            PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearVRdExplanation);

         // Both action columns pass "Vz" to their converter; the resistance columns pass none.
         colVed.ConverterParameter = "Vz";
         colVedNotReduced.ConverterParameter = "Vz";

         // Reduced force, total force, then the three resistances.
         var columns = new List<TableColumnDefinition>
                       {   
                           colVed,
                           colVedNotReduced,
                           colVrdmax, 
                           colVrds, 
                           colVrd
                       };

         var oList = new List<object>();
         // The result object itself is the row each column reads from.
         oList.Add(actResult);
        
         if (oList.Count == 0)
         {
            return null;
         }

         return new SimpleTable(oList, columns);
      }

      #endregion
   }
}
