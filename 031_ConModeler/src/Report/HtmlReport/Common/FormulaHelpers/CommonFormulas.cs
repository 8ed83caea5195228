/*
 * Shared formula snippets; GetButtWeldFormulaInfo returns a formulas block holding the localized
 * butt weld explanation as plain HTML.
 */
using ConModeler.Properties;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.Common.FormulaHelpers
{
    public static class CommonFormulas
    {
        public static string GetButtWeldFormulaInfo()
        {
            FormulasBlock block = new FormulasBlock();

            block.NewPlainHtml(Explanations.ButtWeldInfo, true);
            return block.GetFormulasBlock();
        }
    }
}
