/*
 * Formula generator that ignores the passed results and returns the localized notice that anchors
 * were not checked, built as one plain-HTML formulas block.
 */
using ConModeler.Properties;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.Common.FormulaHelpers
{
    public class AnchorFormulasNotCalculatedInfo : FormulasGenerator
    {
        #region FormulasGenerator

        public override string GetFormulas(IBaseCheckResData results)
        {
            // A new TexGenerator replaces the inherited one on each call, so content from earlier
            // calls is not carried over.
            texGenerator = new TexGenerator();

            FormulasBlock block = new FormulasBlock();
            block.NewPlainHtml(ConModeler.Properties.Resources.AnchorsNotChecked);
            texGenerator.AddCalculationDescription(block.GetFormulasBlock());
            return texGenerator.GetHtmlContent(); ;
        }
        #endregion FormulasGenerator
    }
}
