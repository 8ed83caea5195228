/*
 * Two AISC formula contracts share the same inputs: one gives base-plate shear resistance, the
 * other shear-lug bearing and breakout. Each method turns a BasePlateShearCheckResData with an
 * IFormulaStringUtil into a string.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
    public interface IBasePlateShearFormulasGeneratorAISC
    {
        string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S);
    }

    public interface IShearLugFormulasGeneratorAISC
    {
        string GetBearingCapacityFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S);
        string GetShearLugBreakoutCheckFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S);
    }
}
