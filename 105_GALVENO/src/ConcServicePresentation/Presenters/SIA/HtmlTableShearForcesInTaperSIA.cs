/*
 * Builds a one-row protocol table of the force components V_ccd, V_td, F_c and F_t and the angles
 * of F_c and F_t for one SIA shear result. Table puts the result object itself in the table as the
 * only row, and each column key selects one value from it. The four force columns format through a
 * force converter, the two angle columns through an angle converter, and every header and
 * explanation comes from the translation resources.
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

   public class HtmlTableShearForcesInTaperSIA : HtmlTable
   {
      /// <summary>
      /// Shear result of one combination; it becomes the table's single row.
      /// </summary>
      private IResULSShearOneCombiSIA actResult;
      public HtmlTableShearForcesInTaperSIA(IResULSShearOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
      {
         this.actResult = actResult;
      }

      public override SimpleTable Table()
      {
         // The four force columns each get a ForceConverter, so all forces are formatted the same
         // way.
         var colVccd = new TableColumnDefinition(
            "vcd",
            ProtocolHelpersCs.WriteSubscriptValue("V", "ccd"),
            new ForceConverter(),
            PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShearVccdExplanation);

         var colVtd = new TableColumnDefinition(
            "vtd",
            ProtocolHelpersCs.WriteSubscriptValue("V", "td"),
            new ForceConverter(),
            PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShearVtdExplanation);

         var colFc = new TableColumnDefinition(
            "fc",
            ProtocolHelpersCs.WriteSubscriptValue("F", "c"),
            new ForceConverter(),
            PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShearFcExplanation);
         
         var colFt = new TableColumnDefinition(
            "ft",
            ProtocolHelpersCs.WriteSubscriptValue("F", "t"),
            new ForceConverter(),
            PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShearFtExplanation);

         // The alpha columns use an angle converter and their headers show the angles of Fc and Ft;
         // each column key selects the value, each header only the label.
         var colAlphaFc = new TableColumnDefinition(
            "alphaFc",
            ProtocolHelpersCs.WriteSubscriptValue("α", "Fc"),
            new AngleConverter(),
            PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShearAlphaFcExplanation);

         var colAlphaFt = new TableColumnDefinition(
            "alphaFt",
            ProtocolHelpersCs.WriteSubscriptValue("α", "Ft"),
            new AngleConverter(),
            PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShearAlphaFtExplanation);

         // List order sets column order: the four forces first, then the two angles.
         var columns = new List<TableColumnDefinition>
                          {   
                              colVccd,
                              colVtd,
                              colFc,
                              colFt,
                              colAlphaFc,
                              colAlphaFt
                          };

         var oList = new List<object>();
         // The result object itself is the row; each column reads its value from it by key.
         oList.Add(actResult);
        
         if (oList.Count == 0)
         {
            return null;
         }

         return new SimpleTable(oList, columns);
      }
   }
}
