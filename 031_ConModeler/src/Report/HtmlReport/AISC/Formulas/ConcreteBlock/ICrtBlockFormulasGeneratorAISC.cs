/*
 * One method builds the concrete block compressive resistance formula string from a
 * ConcreteBlockCheckResData and an IFormulaStringUtil.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock
{
    public interface ICrtBlockFormulasGeneratorAISC
    {
        string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx, IFormulaStringUtil us);
    }
}
