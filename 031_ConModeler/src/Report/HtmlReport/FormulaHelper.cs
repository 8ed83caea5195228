/*
 * Writes the perpendicular normal stress and the two shear stresses of a weld check result into a
 * report formulas block as LaTeX-style labelled values, each formatted in stress units by the
 * given string utility.
 */
using SyneLin.ConnectionBuilder;
using SyneLin.Connections.Data;
using SyneLin.ConnectionPresenter;
using SyneLin.OpenModel.BasicMembers;
using SyneLin.OpenModel.Connection;
using SyneLin.ResultsConnectionPresenter;
using ConModeler.ConnectionPlugIn;
using System.Security;

namespace ConModeler.Report.HtmlReport
{
  public static class FormulaHelper
  {
    public static void AddStresses(PrideZa.ReportTools.FormulasBlock formulasBlock, WeldCheckResData ctx,
      PrideZa.ConnectionBasicTypes.Check.Formulas.IFormulaStringUtil s)
    {
      // In any other user mode the block is left unchanged.
      if (SyneLin.WsBase.SharedAppData.IsAppUserMode(SyneLin.AppUserModeType.PrideZa))
      {
        formulasBlock.AddNewExplanation("\\sigma_{\\perp} = ", s.ToStr(ctx.SigmaPerpendicular, SyneLin.Connections.Data.ConverterType.Stress), s.StressUnitStr, string.Empty, false, true);
        // The perpendicular shear comes from Tauy and the parallel shear from Taux.
        formulasBlock.AddNewExplanation("\\tau_{\\perp} = ", s.ToStr(ctx.Tauy, SyneLin.Connections.Data.ConverterType.Stress), s.StressUnitStr, string.Empty, false, true);
        formulasBlock.AddNewExplanation("\\tau_{\\parallel} = ", s.ToStr(ctx.Taux, SyneLin.Connections.Data.ConverterType.Stress), s.StressUnitStr, string.Empty, false, true);
      }
    }
  }
}
