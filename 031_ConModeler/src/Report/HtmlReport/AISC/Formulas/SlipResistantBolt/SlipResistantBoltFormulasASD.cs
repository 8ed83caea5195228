/*
 * Builds the ASD text for the two slip-resistant bolt checks, tension and slip, each as one
 * self-contained HTML formulas block. Each method picks the relation sign from its unity check and
 * writes a header with a code reference. It then adds one equation comparing resistance with
 * force, followed by a 'where' list of symbols whose values come from the result data and are
 * formatted through S. No value is computed here; resistances and coefficients are shown as the
 * result data carries them.
 */
using System;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using ConModeler.Report.HtmlReport.Resources;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt
{
    public class SlipResistantBoltFormulasASD : ISlipResistantBoltFormulasGeneratorAISC
    {
        public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // A unity check of 0.8 or exactly 1 gives '>=' (the resistance covers the force); 1.2
            // gives '<'.
            var sign = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(Explanations.TensionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("PreBoltShearASD"));
            // Renders the formula, the resistance with its force unit, the sign, and then F_t with
            // the tension force, so both sides use the same unit string.
            fb.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nt} \\cdot A_b}{\\Omega} =", S.ToStr(ctx.BoltTensionResistance, ConverterType.Force),
                S.ForceUnitStr, sign, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
            fb.NewPlainHtml(Explanations.Where);
            fb.AddNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.Stress), S.StressUnitStr, Explanations.Fnt_AISC);
            fb.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.Area), S.AreaUnitStr, Explanations.AbGross);
            fb.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaTensileShear, ConverterType.NoUnit), null, Explanations.OmegaTS);
            // Called after the last explanation row; any new row belongs above this line.
            fb.GetExplanations();
            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            var sign = ctx.UnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(Explanations.SlipCheck, AiscSubcodeFormulasFactory.GetCodeRefString("PreBoltShearASD"));
            // The slip resistance shown is the stored value; the product in the formula text is
            // not evaluated here.
            fb.NewEquation("\\frac{R_n}{\\Omega} = \\frac{k_{sc} \\space \\cdot \\space \\mu \\space \\cdot \\space D_u \\space \\cdot \\space h_f \\space \\cdot \\space T_b \\space \\cdot \\space n_s}{\\Omega} = ", S.ToStr(ctx.BoltShearResistance, ConverterType.Force),
                S.ForceUnitStr, sign, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
            fb.NewPlainHtml(Explanations.Where);
            fb.AddNewExplanation("\\mu =", S.ToStr(ctx.SlipResistanceCoeff, ConverterType.NoUnit), null, Explanations.mi);
            fb.AddNewExplanation("D_u =", S.ToStr(ctx.ConstDu, ConverterType.NoUnit), null, Explanations.Du);
            fb.AddNewExplanation("h_f =", S.ToStr(ctx.FillersFactorHf, ConverterType.NoUnit), null, Explanations.hf);
            fb.AddNewExplanation("T_b =", S.ToStr(ctx.Tb, ConverterType.Force), S.ForceUnitStr, Explanations.Tb);

            fb.AddNewExplanation("n_s =", S.ToStr(SlipResistantBoltASDCalculator.ConstNumOfFrictionSurfaces), null, Explanations.numOfFrictionSurfaces);
            // The 1.5 goes through S.ToStr, so it is written with the same number formatting as
            // the other values in the report.
            string ksc = FormulasBlock.GetNewFormula("k_{sc} = 1 - \\frac{"+S.ToStr(1.5)+"\\cdot \\space F_t}{D_u \\space \\cdot \\space T_b \\space \\cdot \\space n_b}", Explanations.Where.ToLower());
            // These are sub-rows for k_sc: F_t repeats the tension force shown in the tension
            // block, and n_b is printed from a calculator constant.
            string ftAddit = FormulasBlock.GetNewExplanation(
                "F_{t} =",
                S.ToStr(ctx.BoltTensionForce, ConverterType.Force),
                S.ForceUnitStr, Explanations.FtASD, null, " ");
            string nBAdditional = FormulasBlock.GetNewExplanation(
                "n_{b} =",
                S.ToStr(SlipResistantBoltLRFDCalculator.ConstNumOfSlipPlanes),
                null, Explanations.nb, null, " ");
            // Nests the sub-rows: the k_sc description, then a list holding the k_sc formula and
            // an inner list with the F_t and n_b rows.
            string kscFinalFormula = Explanations.Ksc + FormulasBlock.UlWrapper(ksc +
                                                                                FormulasBlock.LiWrapper(
                                                                                    FormulasBlock.UlWrapper(ftAddit +
                                                                                                            nBAdditional)));
            // The true flag goes only with rows whose description carries nested HTML lists, as
            // here and on the weld F_nw, F_nBM and A_BM rows.
            fb.AddNewExplanation("k_{sc} =", S.ToStr(ctx.CoeffKsc, ConverterType.NoUnit), null, kscFinalFormula, true);
            fb.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaSlipRes, ConverterType.NoUnit), null, Explanations.OmegaSlip);

            fb.GetExplanations();
            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }
    }
}
