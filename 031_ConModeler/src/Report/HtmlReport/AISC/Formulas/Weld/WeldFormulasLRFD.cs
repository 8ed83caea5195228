/*
 * Builds the LRFD text for the weld metal and base metal checks, one HTML block per check. Each
 * resistance is written as phi times the nominal resistance and compared with the force ctx.Fn.
 * Both methods follow the same steps: relation sign from the unity check, a header with its code
 * reference, one equation, then a 'where' list. The values in that list come from the result data,
 * and the formula coefficients come from calculator constants.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using ConModeler.Report.HtmlReport.Resources;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Weld
{
    public class WeldFormulasLRFD : IWeldFormulasGeneratorAISC
    {
        public string GetWeldResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil S)
        {
            // A unity check of 0.95 shows '>=', exactly 1 also shows '>=', and 1.05 shows '<'.
            var sign = ctx.UnityCheckWeld <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var fb = new FormulasBlock();
            fb.NewHeader(Explanations.WeldCheck, AiscSubcodeFormulasFactory.GetCodeRefString("WeldLRFD"));
            // The resistance and F_n are both converted as forces and printed with the same force
            // unit on either side of the sign.
            fb.NewEquation("\\phi R_n = \\phi \\cdot F_{nw} \\cdot A_{we} =", S.ToStr(ctx.WeldResistance, ConverterType.Force), S.ForceUnitStr, sign, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
            fb.NewPlainHtml(Explanations.Where);

            // The formula coefficients are read from constants and formatted through S, so the
            // printed formula changes with those constants.
            string weldForceResistanceFormulaNew = FormulasBlock.GetNewFormula("F_{nw} = " + S.ToStr(SlipResistantBoltLRFDCalculator.ConstWeldingMtl6) + " \\cdot F_{EXX} \\cdot (1 +" + S.ToStr(SlipResistantBoltLRFDCalculator.ConstWeldingMt5) + " \\cdot sin^{" + S.ToStr(SlipResistantBoltLRFDCalculator.ConstWeldingMt15) + "} \\theta)", Explanations.Where.ToLower());

            string weldForceResistanceFormulaAdditional = FormulasBlock.GetNewExplanation(
                   "F_{EXX} =",
                   S.ToStr(ctx.Fexx, ConverterType.Stress),
                   S.StressUnitStr, Explanations.Fexx, null, " ");

            // Theta goes through the angle converter and carries the angle unit string.
            string weldForceResistanceFormulaAdditional2 = FormulasBlock.GetNewExplanation(
                   "\\theta =",
                   S.ToStr(ctx.ThetaWeld, ConverterType.Angle),
                   S.AngleUnitStr,
                   Explanations.thetaWeld_FromLongAxis, null, "");

            // The F_nw description nests a list with the formula, then an inner list with the
            // F_EXX and theta rows.
            string weldForceResistanceFormulaAdditionalFinal =
                Explanations.Fnw +
                FormulasBlock.UlWrapper(weldForceResistanceFormulaNew + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(weldForceResistanceFormulaAdditional +
                                            weldForceResistanceFormulaAdditional2)));

            // The value shown is ctx.FnWeld as stored; the true flag marks a row with a nested
            // HTML description, as on the other such rows.
            fb.AddNewExplanation("F_{nw} =", S.ToStr(ctx.FnWeld, ConverterType.Stress), S.StressUnitStr, weldForceResistanceFormulaAdditionalFinal, true);
            fb.AddNewExplanation("A_{we} =", S.ToStr(ctx.WeldElemArea, ConverterType.Area), S.AreaUnitStr, Explanations.Awe);
            // PhiW is passed with no converter type and a null unit.
            fb.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiW), null, Explanations.phiWresFactor);

            // Called with the same block before GetExplanations, so whatever it adds to fb lands
            // before the closing blank line.
            FormulaHelper.AddStresses(fb, ctx, S);

            fb.GetExplanations();
            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        public string GetBaseMetalResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil S)
        {
            // The sign depends on UnityCheckBaseMetal only, so the base metal check may fail while
            // the weld check passes.
            var sign = ctx.UnityCheckBaseMetal <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var fb = new FormulasBlock();
            fb.NewHeader(Explanations.BaseMetalCheck, AiscSubcodeFormulasFactory.GetCodeRefString("WeldBaseMetalLRFD"));
            fb.NewEquation("\\phi R_n = \\phi \\cdot F_{nBM} \\cdot A_{BM} =", S.ToStr(ctx.BaseMetalResistance, ConverterType.Force), S.ForceUnitStr, sign, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
            fb.NewPlainHtml(Explanations.Where);

            // F_nBM uses the same constant as the first factor of F_nw, multiplied by F_u of the
            // base metal.
            string fnbmFormula = FormulasBlock.GetNewFormula("F_{nBM} = " + S.ToStr(SlipResistantBoltLRFDCalculator.ConstWeldingMtl6) + " \\cdot F_u", Explanations.Where.ToLower());           
            string fuAdditional = FormulasBlock.GetNewExplanation("F_u =", S.ToStr(ctx.FuBaseMetal, ConverterType.Stress), S.StressUnitStr, Explanations.Fup_AM, null, " ");
            string fnbmAdditionalFinal = Explanations.Fnbm + FormulasBlock.UlWrapper(fnbmFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fuAdditional)));
            fb.AddNewExplanation("F_{nBM} =", S.ToStr(ctx.Fnbm, ConverterType.Stress), S.StressUnitStr, fnbmAdditionalFinal, true);
            
            // The formula text is fixed; the value printed for A_BM is ctx.Abm, and A_we in this
            // sub-row is ctx.Awe.
            string abmFormula = FormulasBlock.GetNewFormula("A_{BM} = A_{we} \\cdot \\sqrt{2}", Explanations.Where.ToLower());
            string aweAdditional = FormulasBlock.GetNewExplanation("A_{we} =", S.ToStr(ctx.Awe, ConverterType.Area), S.AreaUnitStr, Explanations.Awe, null, " ");
            string abmAdditionalFinal = Explanations.Abm + FormulasBlock.UlWrapper(abmFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(aweAdditional)));
            fb.AddNewExplanation("A_{BM} =", S.ToStr(ctx.Abm, ConverterType.Area), S.AreaUnitStr, abmAdditionalFinal, true);

            // This is the same PhiW as in the weld check, explained with the same text.
            fb.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiW), null, Explanations.phiWresFactor);

            fb.GetExplanations();
            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }
    }
}
