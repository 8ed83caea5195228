/*
 * Two formula strings, weld resistance and base metal resistance, each built from a
 * WeldCheckResData and an IFormulaStringUtil.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;


namespace ConModeler.Report.HtmlReport.AISC.Formulas.Weld
{
    public interface IWeldFormulasGeneratorAISC
    {
        string GetWeldResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil us);
        string GetBaseMetalResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil us);
    }
}
