/*
 * Four bolt formula strings, for tension, shear, bearing and tension-shear interaction, each built
 * from a BoltCheckResData and an IFormulaStringUtil.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Bolt
{
    public interface IBoltFormulasGeneratorAISC
    {
        string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);
        string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);
        string GetBoltBearingResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);
        string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);
    }
}
