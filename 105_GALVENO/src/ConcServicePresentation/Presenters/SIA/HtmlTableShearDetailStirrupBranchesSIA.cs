/*
 * Builds the protocol table of shear stirrup branches for one SIA shear result, one row per
 * branch, or no table at all. Table returns null when the result has no branches or every branch
 * has a reduction coefficient equal to 1, so the table appears only when at least one branch is
 * reduced. Each column key picks a value from a branch and its converter formats it; headers and
 * explanations come from the translation resources.
 */
namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
   using CI.Common.UnitConverters;
   using static GALVENO.Extension;
   using GALVENO.Services.Concrete.ServicePoint.Results;
   using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
   using GALVENO.UI.Common.HtmlProtocol;
   using GALVENO.UI.Common.HtmlProtocol.Helpers;
   using PrideZa.Translation;
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Windows;
   using static CI.Math.Basic.BasicConstants;


   public class HtmlTableShearDetailStirrupBranchesSIA : HtmlTable
   {
      /// <summary>
      /// Shear result of one combination whose StirrupBranches supply the rows.
      /// </summary>
      private IResULSShearOneCombiSIA actResult;

      public HtmlTableShearDetailStirrupBranchesSIA(IResULSShearOneCombiSIA actResult, ResourceDictionary resources)
          : base(resources)
      {
         this.actResult = actResult;
      }


      #region HtmlTable
      public override SimpleTable Table()
      {
         var stirrup = actResult.StirrupBranches;

         // For example, coefficients 1 and 1 give null, while 1 and 0.8 give a table listing both
         // branches, the unreduced one included.
         if (stirrup == null || stirrup.Any() == false || stirrup.All(c => c.ReductionCoeff.IsEqual(1)))
         {
            return null;
         }

         // The branch label column has no converter, so its value is shown as it is.
         var colText = new TableColumnDefinition("Text", PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearStirrupBranche, null, PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearStirrupBrancheExplanation);
         var colWidth = new TableColumnDefinition("Y", ProtocolHelpersCs.WriteSubscriptValue("y", "b"), new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearIntersectionYExplanation);
         var colHeight = new TableColumnDefinition("Z", ProtocolHelpersCs.WriteSubscriptValue("z", "b"), new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearIntersectionZExplanation);

         // γ uses an angle converter; y, z and the l lengths use PLConverter, and the Fywd column
         // a stress converter.
         var colAngle = new TableColumnDefinition("Angle", "γ", new AngleConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearAngleGammaExplanation);

         var colLbds = new TableColumnDefinition("Lbds", ProtocolHelpersCs.WriteSubscriptValue("l", "bds"), new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearLbdsExplanation);
         var colLbd = new TableColumnDefinition("Lbd", ProtocolHelpersCs.WriteSubscriptValue("l", "bd"), new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearLbdExplanation);
         var colLbdmax = new TableColumnDefinition("Lbdmax", ProtocolHelpersCs.WriteSubscriptValue("l", "bd,max"), new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearLbdmaxExplanation);

         var colCoeff = new TableColumnDefinition("ReductionCoeff", PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearStirrupBrancheCoeff,
             new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearStirrupBrancheCoeffExplanation);

         var colFywd = new TableColumnDefinition("Fywd", ProtocolHelpersCs.WriteSubscriptValue("f", "swd"), new StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_ShearFswdExplanation);

         // List order sets column order: label, position, angle, anchorage lengths, coefficient,
         // then stress.
         var columns = new List<TableColumnDefinition>
                       {   
                           colText,
                           colWidth,
                           colHeight, 
                           colAngle, 
                           colLbds, 
                           colLbd, 
                           colLbdmax, 
                           colCoeff, 
                           colFywd
                       };

         var oList = new List<object>();
         // Every branch becomes a row, in the order StirrupBranches yields them.
         oList.AddRange(actResult.StirrupBranches);

         if (oList.Count == 0)
         {
            return null;
         }

         return new SimpleTable(oList, columns);
      }

      #endregion
   }
}
