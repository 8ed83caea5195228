/*
 * Renders the concrete block compressive resistance check of one result as HTML. GetFormulas
 * stores the result in ctx, starts a fresh TexGenerator and adds a single description. That
 * description is built by the code-specific generator fetched in the constructor, which reads ctx
 * and uses this object for its number and unit strings.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock
{
    public class CrtBlockFormulasAISC : FormulasGenerator
    {
        public CrtBlockFormulasAISC()
        {
            crtBlockFormulasGenerator = AiscSubcodeFormulasFactory.GetFormulasGenerator<ICrtBlockFormulasGeneratorAISC>();
        }

        private ConcreteBlockCheckResData ctx { get; set; }
        private ICrtBlockFormulasGeneratorAISC crtBlockFormulasGenerator { get; set; }

        private string GetConcreteBlockCompressiveResistanceFormula()
        {
            return crtBlockFormulasGenerator.GetConcreteBlockCompressiveResistanceFormula(ctx, this);
        }

        public override string GetFormulas(IBaseCheckResData results)
        {
            // A result of any other type leaves ctx null, and ctx is passed on to the generator as
            // is.
            ctx = results as ConcreteBlockCheckResData;
            texGenerator = new TexGenerator();

            texGenerator.AddCalculationDescription(GetConcreteBlockCompressiveResistanceFormula());

            return texGenerator.GetHtmlContent();
        }
    }
}
