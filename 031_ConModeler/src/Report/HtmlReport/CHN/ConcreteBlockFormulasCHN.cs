/*
 * Renders the concrete block bearing check as an HTML formula report. GetFormulas stores the check
 * results in ctx, picks the reinforced-pad or plain-pad builder from ReinforcedConcretePad, and
 * hands the built block to a fresh TexGenerator, whose HTML it returns. Each builder writes a
 * header with its code reference, then the resistance equation set against the applied force F_l,
 * then a "where" list giving each symbol's value and explanation. Both builders read ctx, so they
 * only work after GetFormulas has assigned it.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using System;
using System.Linq;

namespace ConModeler.Report.HtmlReport.CHN
{
    /// <summary>
    /// Formulas generator for code GB 50010 - Code for Design of Concrete Structures - China.
    /// </summary>
    public class ConcreteBlockFormulasCHN : FormulasGenerator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConcreteBlockFormulasCHN" /> class.
        /// </summary>
        public ConcreteBlockFormulasCHN()
        {
        }

        /// <summary>
        /// Reassigned on every GetFormulas call and read by both builders, so it always holds the
        /// results of the latest call.
        /// </summary>
        private ConcreteBlockCheckResData ctx { get; set; }

        private string GetConcreteBlockCompressiveResistanceFormula_ReinforcedConcretePad()
        {
            // Picks the relation sign between resistance and load from the unity check: 0.8 prints
            // F_c >= F_l, 1.2 prints F_c < F_l, and exactly 1 counts as passing.
            string wrap = ctx.UnityCheckStress <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var formulasBlock = new FormulasBlock();

            formulasBlock.NewHeader(Resources.Explanations.ConcreteBlockBearingRes, Resources.CodeReferences.CHN.CrtBlockCompResReinforcedPad);
            // The 1.35 factor appears only in the equation text. The value printed after it is the
            // stored CrtBearingStrength, not computed here. The doubled braces in the interpolated
            // string emit single LaTeX braces for the subscript.
            formulasBlock.NewEquation($"F_c ={ToStr(1.35, true)}\\cdot \\beta_c \\cdot \\beta_l \\cdot f_c \\cdot A_{{ln}} =", ToStr(ctx.CrtBearingStrength, ConverterType.eGenericForce), ForceUnitStr, wrap, "F_l =", ToStr(ctx.Nsd, ConverterType.eGenericForce), ForceUnitStr);
            formulasBlock.NewPlainHtml(Resources.Explanations.Where);
            formulasBlock.AddNewExplanation("\\beta_c =", ToStr(ctx.BetaC_CHN, ConverterType.eGenericCoefficient), null, Resources.Explanations.BetaC_CHN, false, true);

            // The beta_l entry is built as nested HTML lists: the square-root formula, with the
            // A_b and A_l values nested under it, rather than a single resource text.
            var formulaA = FormulasBlock.GetNewFormula("\\beta_l = \\sqrt{\\frac{A_b}{A_l}}", Resources.Explanations.Where.ToLower());
            var sub1 = FormulasBlock.GetNewExplanation("A_b =", ToStr(ctx.Aeff2, ConverterType.eGenericArea), AreaUnitStr, Resources.Explanations.Ab_CHN);
            var sub2 = FormulasBlock.GetNewExplanation("A_l =", ToStr(ctx.Aeff, ConverterType.eGenericArea), AreaUnitStr, Resources.Explanations.Al_CHN);
            var listItemA = Resources.Explanations.BetaL_CHN + FormulasBlock.UlWrapper(formulaA + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(sub1 + sub2)));
            formulasBlock.AddNewExplanation("\\beta_l =", ToStr(ctx.BetaL_CHN, ConverterType.eGenericCoefficient), null, listItemA, true, true);

            formulasBlock.AddNewExplanation("f_c =", ToStr(ctx.Fck, ConverterType.eGenericStress), StressUnitStr, Resources.Explanations.fc_CHN, false, true);
            formulasBlock.AddNewExplanation("A_{ln} =", ToStr(ctx.AeffNet, ConverterType.eGenericArea), AreaUnitStr, Resources.Explanations.Aln_CHN, false, true);

            // Called after every AddNewExplanation and before the block is read, so all the
            // "where" entries end up in the returned HTML.
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);
            return formulasBlock.GetFormulasBlock();
        }

        private string GetConcreteBlockCompressiveResistanceFormula_PlainConcretePad()
        {
            string wrap = ctx.UnityCheckStress <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(Resources.Explanations.ConcreteBlockBearingRes, Resources.CodeReferences.CHN.CrtBlockCompResPlainPad);
            // The plain pad uses omega and f_cc on the area A_l, where the reinforced pad uses
            // beta_c and f_c on the net area A_ln. The beta_l entry is the same in both.
            formulasBlock.NewEquation($"F_c = \\omega \\cdot \\beta_l \\cdot f_{{cc}} \\cdot A_l =", ToStr(ctx.CrtBearingStrength, ConverterType.eGenericForce), ForceUnitStr, wrap, "F_l =", ToStr(ctx.Nsd, ConverterType.eGenericForce), ForceUnitStr);
            formulasBlock.NewPlainHtml(Resources.Explanations.Where);

            formulasBlock.AddNewExplanation("\\omega =", ToStr(ctx.OmegaFactor, ConverterType.eGenericCoefficient), null, Resources.Explanations.OmegaFactorCrtPadCHN, false, true);

            var formulaA = FormulasBlock.GetNewFormula("\\beta_l = \\sqrt{\\frac{A_b}{A_l}}", Resources.Explanations.Where.ToLower());
            var sub1 = FormulasBlock.GetNewExplanation("A_b =", ToStr(ctx.Aeff2, ConverterType.eGenericArea), AreaUnitStr, Resources.Explanations.Ab_CHN);
            var sub2 = FormulasBlock.GetNewExplanation("A_l =", ToStr(ctx.Aeff, ConverterType.eGenericArea), AreaUnitStr, Resources.Explanations.Al_CHN);
            var listItemA = Resources.Explanations.BetaL_CHN + FormulasBlock.UlWrapper(formulaA + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(sub1 + sub2)));
            formulasBlock.AddNewExplanation("\\beta_l =", ToStr(ctx.BetaL_CHN, ConverterType.eGenericCoefficient), null, listItemA, true, true);

            formulasBlock.AddNewExplanation("f_{cc} =", ToStr(ctx.FckExt, ConverterType.eGenericStress), StressUnitStr, Resources.Explanations.fcc_CHN, false, true);

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Gets the formulas.
        /// </summary>
        /// <param name="results">The results.</param>
        /// <returns>System.String.</returns>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // results must be a ConcreteBlockCheckResData. Any other type leaves ctx null, and the
            // next line throws.
            this.ctx = results as ConcreteBlockCheckResData;
            // A new generator per call means the returned HTML holds only this call's block.
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(this.ctx.ReinforcedConcretePad ? this.GetConcreteBlockCompressiveResistanceFormula_ReinforcedConcretePad() : this.GetConcreteBlockCompressiveResistanceFormula_PlainConcretePad());
            return texGenerator.GetHtmlContent();
        }
    }
}
