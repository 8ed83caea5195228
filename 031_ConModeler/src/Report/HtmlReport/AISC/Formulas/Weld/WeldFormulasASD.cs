/*
 * Builds the ASD text for the weld checks, weld metal resistance and base metal resistance, each
 * as one HTML formulas block. Both compare a resistance with the same force ctx.Fn, take the
 * relation sign from their own unity check and list the symbols below with values from the result
 * data. Coefficients inside the formula text are read from calculator constants, so the printed
 * formulas follow those constants.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using ConModeler.Report.HtmlReport.Resources;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Weld
{
    public class WeldFormulasASD : IWeldFormulasGeneratorAISC
    {
        public string GetWeldResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil S)
        {
            // A UnityCheckWeld up to and including 1 shows '>='; above 1 it shows '<'.
            var sign = ctx.UnityCheckWeld <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var fb = new FormulasBlock();
            fb.NewHeader(Explanations.WeldCheck, AiscSubcodeFormulasFactory.GetCodeRefString("WeldLASD"));
            fb.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nw} \\cdot A_{we}}{\\Omega} =", S.ToStr(ctx.WeldResistance, ConverterType.Force), S.ForceUnitStr, sign, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
            fb.NewPlainHtml(Explanations.Where);

            // The three numbers in the F_nw formula are inserted from constants through S.ToStr
            // rather than typed into the string.
            string weldForceResistanceFormulaNew = FormulasBlock.GetNewFormula("F_{nw} = " + S.ToStr(SlipResistantBoltLRFDCalculator.ConstWeldingMtl6) + " \\cdot F_{EXX} \\cdot (1 +" + S.ToStr(SlipResistantBoltLRFDCalculator.ConstWeldingMt5) + " \\cdot sin^{" + S.ToStr(SlipResistantBoltLRFDCalculator.ConstWeldingMt15) + "} \\theta)", Explanations.Where.ToLower());

            string weldForceResistanceFormulaAdditional = FormulasBlock.GetNewExplanation(
                   "F_{EXX} =", 
                   S.ToStr(ctx.Fexx, ConverterType.Stress),
                   S.StressUnitStr, Explanations.Fexx, null, " ");

            // Theta is converted as an angle and printed with the angle unit string.
            string weldForceResistanceFormulaAdditional2 = FormulasBlock.GetNewExplanation(
                   "\\theta =", 
                   S.ToStr(ctx.ThetaWeld, ConverterType.Angle), 
                   S.AngleUnitStr,
                   Explanations.thetaWeld_FromLongAxis, null, "");

            // Nests the F_nw description: a list with the formula, then an inner list with the
            // F_EXX and theta rows.
            string weldForceResistanceFormulaAdditionalFinal =
                Explanations.Fnw +
                FormulasBlock.UlWrapper(weldForceResistanceFormulaNew + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(weldForceResistanceFormulaAdditional +
                                            weldForceResistanceFormulaAdditional2)));

            // The F_nw shown is ctx.FnWeld as stored; it is not evaluated from the formula text
            // above.
            fb.AddNewExplanation("F_{nw} =", S.ToStr(ctx.FnWeld, ConverterType.Stress), S.StressUnitStr, weldForceResistanceFormulaAdditionalFinal, true);
            fb.AddNewExplanation("A_{we} =", S.ToStr(ctx.WeldElemArea, ConverterType.Area), S.AreaUnitStr, Explanations.Awe);
            // Omega is passed with no converter type and a null unit.
            fb.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaW), null, Explanations.OmegaW);

            // This call receives the same block and runs before GetExplanations, so anything it
            // adds to fb comes before the blank line that closes the block.
            FormulaHelper.AddStresses(fb, ctx, S);

            fb.GetExplanations();
            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        public string GetBaseMetalResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil S)
        {
            // The base metal sign follows UnityCheckBaseMetal alone, independent of the weld metal
            // result.
            var sign = ctx.UnityCheckBaseMetal <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            var fb = new FormulasBlock();
            fb.NewHeader(Explanations.BaseMetalCheck, AiscSubcodeFormulasFactory.GetCodeRefString("WeldBaseMetalASD"));
            fb.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nBM} \\cdot A_{BM}}{\\Omega} =", S.ToStr(ctx.BaseMetalResistance, ConverterType.Force), S.ForceUnitStr, sign, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
            fb.NewPlainHtml(Explanations.Where);

            // F_nBM reuses the same constant that is the first factor of F_nw.
            string fnbmFormula = FormulasBlock.GetNewFormula("F_{nBM} = " + S.ToStr(SlipResistantBoltLRFDCalculator.ConstWeldingMtl6) + " \\cdot F_u", Explanations.Where.ToLower());
            string fuAdditional = FormulasBlock.GetNewExplanation("F_u =", S.ToStr(ctx.FuBaseMetal, ConverterType.Stress), S.StressUnitStr, Explanations.Fup_AM, null, " ");
            string fnbmAdditionalFinal = Explanations.Fnbm + FormulasBlock.UlWrapper(fnbmFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fuAdditional)));
            fb.AddNewExplanation("F_{nBM} =", S.ToStr(ctx.Fnbm, ConverterType.Stress), S.StressUnitStr, fnbmAdditionalFinal, true);

            // The A_BM formula text is fixed; the value printed for A_BM is ctx.Abm as stored.
            string abmFormula = FormulasBlock.GetNewFormula("A_{BM} = A_{we} \\cdot \\sqrt{2}", Explanations.Where.ToLower());
            string aweAdditional = FormulasBlock.GetNewExplanation("A_{we} =", S.ToStr(ctx.Awe, ConverterType.Area), S.AreaUnitStr, Explanations.Awe, null, " ");
            string abmAdditionalFinal = Explanations.Abm + FormulasBlock.UlWrapper(abmFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(aweAdditional)));
            fb.AddNewExplanation("A_{BM} =", S.ToStr(ctx.Abm, ConverterType.Area), S.AreaUnitStr, abmAdditionalFinal, true);

            // This is the same OmegaW as in the weld check, with a different explanation text.
            fb.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaW), null, Explanations.omegaWresFactor);

            fb.GetExplanations();
            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }
    }
}
