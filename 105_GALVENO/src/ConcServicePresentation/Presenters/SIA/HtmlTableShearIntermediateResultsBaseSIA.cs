/*
 * Builds a one-row protocol table of intermediate values of one SIA shear result: n_c, a_sw, the
 * web width b_w, the effective depth d and the lever arm z. The result object itself is the only
 * row; each column key selects a value and its converter formats it, while headers and
 * explanations come from the translation resources.
 */
namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
   using CI.Common.UnitConverters;
   using static GALVENO.Extension;
   using CI.Math.Basic;
   using GALVENO.Services.Concrete.ServicePoint.Results;
   using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
   using GALVENO.UI.Common.HtmlProtocol;
   using GALVENO.UI.Common.HtmlProtocol.Helpers;
   using PrideZa.Translation;
   using System;
   using System.Collections.Generic;
   using System.Windows;
   using static CI.Math.Basic.BasicConstants;

   public class HtmlTableShearIntermediateResultsBaseSIA : HtmlTable
   {
      /// <summary>
      /// Shear result of one combination, used as the table's single row.
      /// </summary>
      private IResULSShearOneCombiSIA actResult;
      public HtmlTableShearIntermediateResultsBaseSIA(IResULSShearOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
      {
         this.actResult = actResult;
      }

      public override SimpleTable Table()
      {

         // nc has no converter, so its value is shown unconverted.
         var colnc = new TableColumnDefinition("nc", ProtocolHelpersCs.WriteSubscriptValue("n", "c"), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShearncExplanation);

         // a_sw uses PLL_LConverter, unlike the PLConverter used for b_w, d and z.
         var colAwr = new TableColumnDefinition("asw", ProtocolHelpersCs.WriteSubscriptValue("a", "sw"),
             new PLL_LConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShearAswExplanation);

         var colbw = new TableColumnDefinition(
            "bw", 
            ProtocolHelpersCs.WriteSubscriptValue("b", "w"),
            new PLConverter(), 
            PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShearbwExplanation);

         var cold = new TableColumnDefinition("d", "d", new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationEffectiveDepth);
         
         var colz = new TableColumnDefinition("z", "z", new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationOfLeverArm);

         // List order sets column order in the protocol.
         var columns = new List<TableColumnDefinition>
                          {
                              colnc,
                              colAwr,
                              colbw,
                              cold,
                              colz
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
   }
}
