/*
 * Six stand-off anchor formula strings, for axial tension, compression, shear, bending and steel
 * and concrete interaction, each built from a BoltCheckResData and an IFormulaStringUtil.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Anchors
{
    public interface IStandOffAnchorFormulasGeneratorAISC
    {
        string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);
        string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);
        string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);
        string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);
        /// <summary>
        /// Only here is the helper parameter named S, which matters to callers that pass it by
        /// name.
        /// </summary>
        string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S);
        string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil us);
    }
}
