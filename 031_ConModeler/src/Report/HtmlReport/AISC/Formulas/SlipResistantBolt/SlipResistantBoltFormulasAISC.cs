/*
 * Renders the slip-resistant bolt checks of one result as HTML: tension first, then slip, then an
 * optional detailing message. The text of both checks comes from an
 * ISlipResistantBoltFormulasGeneratorAISC picked by the factory. That generator reads ctx and uses
 * this object as its string utility, so ctx must be set before either helper runs.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt
{
    public class SlipResistantBoltFormulasAISC : FormulasGenerator
    {
        public SlipResistantBoltFormulasAISC()
        {
            boltFormulasGenerator = AiscSubcodeFormulasFactory.GetFormulasGenerator<ISlipResistantBoltFormulasGeneratorAISC>();
        }

        private BoltCheckResData ctx { get; set; }
        private ISlipResistantBoltFormulasGeneratorAISC boltFormulasGenerator { get; set; }

        private string GetBoltTensileResistanceFormula()
        {
            return boltFormulasGenerator.GetBoltTensileResistanceFormula(ctx, this);
        }

        private string GetBoltShearResistanceFormula()
        {
            return boltFormulasGenerator.GetBoltShearResistanceFormula(ctx, this);
        }

        public override string GetFormulas(IBaseCheckResData results)
        {
            ctx = results as BoltCheckResData;
            // A new generator on each call keeps text from an earlier result out of this report.
            texGenerator = new TexGenerator();

            texGenerator.AddCalculationDescription(GetBoltTensileResistanceFormula());
            texGenerator.AddCalculationDescription(GetBoltShearResistanceFormula());

            // The detailing message is added only when detailing failed and error details exist; a
            // failed check without details adds nothing.
            if (ctx.Detailing == false && ctx.DetailingErrorsInfo != null)
                texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, ConnectorType.Bolt, CodeType));

            return texGenerator.GetHtmlContent();
        }
    }
}
