/*
 * Builds an obsolete HTML protocol table for one stiffness result that lists the bending and axial
 * stiffnesses beside ratio columns, with SummaryStiffnessVM objects as rows. The columns are
 * declared first and then added in an order that puts each stiffness next to its ratio. Rows are
 * created with indexes 1 and 3, with index 2 between them only for a cracked cross section. Every
 * row receives the same result object and centre-of-gravity flag.
 */
using GALVENO.UI.Common.HtmlProtocol;
using System;
using System.Collections.Generic;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using Resources = PrideZa.Translation.Resources;

namespace GALVENO.ConcServicePresentation.Presenters
{
   [Obsolete]
   public class HtmlTableStiffnessRatio : HtmlTable
   {
      private ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;
      /// <summary>
      /// Passed unchanged to every row this table creates.
      /// </summary>
      private bool toCenterOfGravityOfTransformedCSS;

      public HtmlTableStiffnessRatio(ResourceDictionary resources, ResSLSStiffnessOneCombi resSLSStiffnessOneCombi, bool toCenterOfGravityOfTransformedCSS)
       :base(resources)
      {
         this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
         this.toCenterOfGravityOfTransformedCSS = toCenterOfGravityOfTransformedCSS;
      }

      public override SimpleTable Table()
      {
         // Resources here is the PrideZa.Translation alias from the using directive, so header and
         // explanation texts come from the translation class. The dictionary given to the
         // constructor reaches the rows only through the inherited resources member.
         var TableStiffnessTypeColumn = new TableColumnDefinition("TableStiffnessType",
            Resources.DictionaryConcreteResultsString_TableStiffnessType,
           null, Resources.DictionaryConcreteResultsString_StiffnessTypeExplanation, true);

         //Cross Section Stiffness
         var EIyColumn = new TableColumnDefinition("EIy", ProtocolHelpersCs.WriteSubscriptValue("EI", "y"),
            new CI.Common.UnitConverters.BendingStiffnessConverter(),
            Resources.DictionaryConcreteResultsString_StiffnessEIyExplanation, true);

         var EIzColumn = new TableColumnDefinition("EIz", ProtocolHelpersCs.WriteSubscriptValue("EI", "z"),
           new CI.Common.UnitConverters.BendingStiffnessConverter(),
           Resources.DictionaryConcreteResultsString_StiffnessEIzExplanation, true);

         var EAxColumn = new TableColumnDefinition("EAx", ProtocolHelpersCs.WriteSubscriptValue("EA", "x"),
          new CI.Common.UnitConverters.AxialStiffnessConverter(),
          Resources.DictionaryConcreteResultsString_StiffnessEAExplanation, true);


         //Ratio EI/EAleff
         var RatioyColumn = new TableColumnDefinition("Ratioy",
          ProtocolHelpersCs.WriteSubscriptValue("EI", "y")?.ToString() + "/" + ProtocolHelpersCs.WriteSubscriptValue("EI", "yl")?.ToString(),
          new CI.Common.UnitConverters.CoeffConverter(), Resources.DictionaryConcreteResultsString_RatioStiffnessEIyExplanation, true);

         // Each ratio header is two subscript values joined by "/" after ToString; because of ?.,
         // a null part becomes an empty piece of text rather than an exception.
         var RatiozColumn = new TableColumnDefinition("Ratioz",
          ProtocolHelpersCs.WriteSubscriptValue("EI", "z")?.ToString() + "/" + ProtocolHelpersCs.WriteSubscriptValue("EI", "zl")?.ToString(),
          new CI.Common.UnitConverters.CoeffConverter(), Resources.DictionaryConcreteResultsString_RatioStiffnessEIzExplanation, true);

         var RatioxColumn = new TableColumnDefinition("Ratiox",
             ProtocolHelpersCs.WriteSubscriptValue("EA", "x")?.ToString() + "/" + ProtocolHelpersCs.WriteSubscriptValue("EA", "xl")?.ToString(),
             new CI.Common.UnitConverters.CoeffConverter(), Resources.DictionaryConcreteResultsString_RatioStiffnessEAExplanation, true);


         // The column order differs from the declaration order: each stiffness column is followed
         // directly by its ratio column.
         var lst = new List<TableColumnDefinition>();
         lst.Add(TableStiffnessTypeColumn);
         lst.Add(EIyColumn);
         lst.Add(RatioyColumn);
         lst.Add(EIzColumn);
         lst.Add(RatiozColumn);
         lst.Add(EAxColumn);
         lst.Add(RatioxColumn);

         var lVmList = new List<object>();
         // There are two rows for an uncracked section (indexes 1 and 3) and three for a cracked
         // one (indexes 1, 2 and 3).
         lVmList.Add(new SummaryStiffnessVM(resources, resSLSStiffnessOneCombi, 1, toCenterOfGravityOfTransformedCSS));
         if (resSLSStiffnessOneCombi.CrackedCrossSection)
         {
            lVmList.Add(new SummaryStiffnessVM(resources, resSLSStiffnessOneCombi, 2, toCenterOfGravityOfTransformedCSS));
         }
         lVmList.Add(new SummaryStiffnessVM(resources, resSLSStiffnessOneCombi, 3, toCenterOfGravityOfTransformedCSS));

         if (lVmList.Count == 0) return null;
         return new SimpleTable(lVmList, lst);
      }
   }
}
