/*
 * Builds the LRFD text for the slip-resistant bolt tension and slip checks. It uses the same block
 * layout as the ASD variant, but each resistance is written as phi times the nominal resistance.
 * Each method sets the sign from its unity check, adds a header, an equation and a 'where' list
 * from the result data, and returns the finished HTML block.
 */
using System;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using ConModeler.Report.HtmlReport.Resources;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt
{
    public class SlipResistantBoltFormulasLRFD : ISlipResistantBoltFormulasGeneratorAISC
    {
        public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // A UnityCheckTension of exactly 1 still shows '>='; anything above 1 shows '<'.
            var sign = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(Explanations.TensionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("PreBoltTensionLRFD"));
            fb.NewEquation("\\phi R_n = \\phi \\cdot F_{nt} \\cdot A_b =", S.ToStr(ctx.BoltTensionResistance, ConverterType.Force),
                S.ForceUnitStr, sign, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
            fb.NewPlainHtml(Explanations.Where);
            fb.AddNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.Stress), S.StressUnitStr, Explanations.Fnt_AISC);
            fb.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.Area), S.AreaUnitStr, Explanations.AbGross);
            // The tension phi is PhiBoltTensionShear; the slip block uses BoltSlipRes_Phi instead.
            fb.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBoltTensionShear, ConverterType.NoUnit), null, Explanations.PhiTS);
            fb.GetExplanations();
            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Same rule as for tension but on UnityCheckShear, so one check can pass while the
            // other fails.
            var sign = ctx.UnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(Explanations.SlipCheck, AiscSubcodeFormulasFactory.GetCodeRefString("PreBoltShearLRFD"));
            // The equation ends with V, the bolt shear force, to compare against phi R_n.
            fb.NewEquation("\\phi R_n = \\phi \\cdot k_{sc} \\cdot \\mu \\cdot D_u \\cdot h_f \\cdot T_b \\cdot n_s = ", S.ToStr(ctx.BoltShearResistance, ConverterType.Force),
                S.ForceUnitStr, sign, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
            fb.NewPlainHtml(Explanations.Where);
            fb.AddNewExplanation("\\mu =", S.ToStr(ctx.SlipResistanceCoeff, ConverterType.NoUnit), null, Explanations.mi);
            fb.AddNewExplanation("D_u =", S.ToStr(ctx.ConstDu, ConverterType.NoUnit), null, Explanations.Du);
            fb.AddNewExplanation("h_f =", S.ToStr(ctx.FillersFactorHf, ConverterType.NoUnit), null, Explanations.hf);
            fb.AddNewExplanation("T_b =", S.ToStr(ctx.Tb, ConverterType.Force), S.ForceUnitStr, Explanations.Tb);
            // n_s and n_b are printed from calculator constants, not from the result data, so they
            // read the same for every bolt.
            fb.AddNewExplanation("n_s =", SlipResistantBoltLRFDCalculator.ConstNumOfFrictionSurfaces.ToString(), null, Explanations.numOfFrictionSurfaces);
            // Only the formula text is built here; the k_sc value printed in the row below is
            // ctx.CoeffKsc.
            string ksc = FormulasBlock.GetNewFormula("k_{sc} = 1 - \\frac{F_t}{D_u \\cdot T_b \\cdot n_b}", Explanations.Where.ToLower());
            string ftAddit = FormulasBlock.GetNewExplanation(
                "F_{t} =",
                S.ToStr(ctx.BoltTensionForce, ConverterType.Force),
                S.ForceUnitStr, Explanations.FtLFRD, null, " ");
            string nBAdditional = FormulasBlock.GetNewExplanation(
                "n_{b} =",
                SlipResistantBoltLRFDCalculator.ConstNumOfSlipPlanes.ToString(),
                null, Explanations.nb, null, " ");
            // Builds the k_sc description as a list with the formula, followed by an inner list
            // holding the F_t and n_b rows.
            string kscFinalFormula = Explanations.Ksc + FormulasBlock.UlWrapper(ksc +
                                                                        FormulasBlock.LiWrapper(
                                                                            FormulasBlock.UlWrapper(ftAddit +
                                                                                                    nBAdditional)));
            fb.AddNewExplanation("k_{sc} =", S.ToStr(ctx.CoeffKsc, ConverterType.NoUnit), null, kscFinalFormula, true);
            fb.AddNewExplanation("\\phi =", S.ToStr(ctx.BoltSlipRes_Phi, ConverterType.NoUnit), null, Explanations.PhiSlip);
            // Comes after the last explanation row, and the blank line separates this block from
            // the next one in the report.
            fb.GetExplanations();
            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }
    }
}
