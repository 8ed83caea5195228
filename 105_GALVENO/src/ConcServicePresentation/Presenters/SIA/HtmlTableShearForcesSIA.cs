/*
 * Builds a one-row protocol table that puts the design shear force beside the SIA shear
 * resistances V_Rd,c, V_Rd,s and V_Rd for one result. The result object is the only row; each
 * column key selects one value from it and a force converter formats it, with headers and
 * explanations from the translation resources.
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

   public class HtmlTableShearForcesSIA : HtmlTable
   {
      private IResULSShearOneCombiSIA actResult;

      public HtmlTableShearForcesSIA(IResULSShearOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
      {
         this.actResult = actResult;
      }

      #region HtmlTable

      public override SimpleTable Table()
      {
         // The key vrdmax carries the V_Rd,c header; key and label differ, so change them
         // together.
         var colVed = new TableColumnDefinition("ved", ProtocolHelpersCs.WriteSubscriptValue("V", "d"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteVEdExplanation);
         var colVrdmax = new TableColumnDefinition("vrdmax", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,c"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearVRdcExplanation);
         var colVrds = new TableColumnDefinition("vrds", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,s"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearVRdsExplanation);
         var colVrd = new TableColumnDefinition("vrd", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearVRdExplanation);

         // Only the design force column passes "Vz" to its converter; the resistance columns use
         // none.
         colVed.ConverterParameter = "Vz";

         // The action comes first, then the three resistances.
         var columns = new List<TableColumnDefinition>
                          {   
                              colVed,
                              colVrdmax,
                              colVrds,
                              colVrd
                          };

         var oList = new List<object>();
         // The result object itself is the single row.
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
