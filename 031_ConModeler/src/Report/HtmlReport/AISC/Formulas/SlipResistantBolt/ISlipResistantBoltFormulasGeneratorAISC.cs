/*
 * Tension and shear formula strings whose signatures match IBoltFormulasGeneratorAISC, so one pair
 * of public methods can implement both interfaces.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt
{
    public interface ISlipResistantBoltFormulasGeneratorAISC
    {
        string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);
        string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);
    }
}
