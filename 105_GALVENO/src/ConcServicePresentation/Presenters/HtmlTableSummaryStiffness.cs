/*
 * Builds the HTML protocol summary table for one stiffness result: the row label, the normal force
 * and two bending moments, then the bending and axial stiffnesses. Each row is a
 * SummaryStiffnessVM for the same result and centre-of-gravity flag, differing only in index.
 * Indexes 0 and 1 always appear, and index 2 is added only for a cracked cross section, so the
 * table has two or three rows.
 */
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using Resources = PrideZa.Translation.Resources;

namespace GALVENO.ConcServicePresentation.Presenters
{
   public class HtmlTableSummaryStiffness : HtmlTable
   {
      private ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;
      private bool toCenterOfGravityOfTransformedCSS;

      public HtmlTableSummaryStiffness(ResourceDictionary resources, ResSLSStiffnessOneCombi resSLSStiffnessOneCombi, bool toCenterOfGravityOfTransformedCSS)
       :base(resources)
      {
         this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
         this.toCenterOfGravityOfTransformedCSS = toCenterOfGravityOfTransformedCSS;
      }

      public override SimpleTable Table()
      {
         // Header and explanation texts come from the PrideZa.Translation class through the
         // Resources alias, not from the dictionary passed to the constructor.
         var TableStiffnessTypeColumn = new TableColumnDefinition("TableStiffnessType",
            Resources.DictionaryConcreteResultsString_TableStiffnessType,
           null, Resources.DictionaryConcreteResultsString_StiffnessTypeExplanation, true);

         //QuasiPerm
         //Loading
         var NColumn = new TableColumnDefinition("N", "N",
          new CI.Common.UnitConverters.ForceConverter(), Resources.DictionaryConcreteResultsString_QuasiSLSNForce, true);

         var MyColumn = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"),
          new CI.Common.UnitConverters.BendMomentConverter(), Resources.DictionaryConcreteResultsString_QuasiSLSMyMoment, true);

         var MzColumn = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"),
          new CI.Common.UnitConverters.BendMomentConverter(), Resources.DictionaryConcreteResultsString_QuasiSLSMzMoment, true);

         var EIyColumn = new TableColumnDefinition("EIy", ProtocolHelpersCs.WriteSubscriptValue("EI", "y"),
           new CI.Common.UnitConverters.BendingStiffnessConverter(),Resources.DictionaryConcreteResultsString_StiffnessEIyExplanation, true);

         var EIzColumn = new TableColumnDefinition("EIz", ProtocolHelpersCs.WriteSubscriptValue("EI", "z"),
           new CI.Common.UnitConverters.BendingStiffnessConverter(), Resources.DictionaryConcreteResultsString_StiffnessEIzExplanation, true);

         var EAxColumn = new TableColumnDefinition("EAx", ProtocolHelpersCs.WriteSubscriptValue("EA", "x"),
          new CI.Common.UnitConverters.AxialStiffnessConverter(), Resources.DictionaryConcreteResultsString_StiffnessEAExplanation, true);


         // Only N, My and Mz get a converter parameter, each equal to its column key; none is set
         // here for the stiffness columns.
         NColumn.ConverterParameter = "N";
         MyColumn.ConverterParameter = "My";
         MzColumn.ConverterParameter = "Mz";

         // Columns are added in declaration order, so the table reads label, then loads, then
         // stiffnesses.
         var lst = new List<TableColumnDefinition>();
         lst.Add(TableStiffnessTypeColumn);
         lst.Add(NColumn);
         lst.Add(MyColumn);
         lst.Add(MzColumn);
         lst.Add(EIyColumn);
         lst.Add(EIzColumn);
         lst.Add(EAxColumn);

         var lVmList = new List<object>();
         // CrackedCrossSection is read each time Table runs, so the number of rows follows its
         // value at that moment rather than at construction.
         lVmList.Add(new SummaryStiffnessVM(resources, resSLSStiffnessOneCombi, 0, toCenterOfGravityOfTransformedCSS));
         lVmList.Add(new SummaryStiffnessVM(resources, resSLSStiffnessOneCombi, 1, toCenterOfGravityOfTransformedCSS));
         if (resSLSStiffnessOneCombi.CrackedCrossSection)
         {
            lVmList.Add(new SummaryStiffnessVM(resources, resSLSStiffnessOneCombi, 2, toCenterOfGravityOfTransformedCSS));
         }
         if (lVmList.Count == 0) return null;
         return new SimpleTable(lVmList, lst);
      }
   }
}
