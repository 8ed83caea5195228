/*
 * Builds the report sections that show SNIP anchor checks as LaTeX-style equations inside HTML
 * lists, with one formula block per failure mode. GetFormulas is the entry point. It stores the
 * result object in ctx and creates a fresh TexGenerator. It then either writes a not-checked note,
 * or passes this generator to the anchorage type picked by AnchorageTypeFactory and appends the
 * detailing and supplementary-reinforcement notes. Each Get...Formula method reads only ctx, so
 * GetFormulas must set ctx before any of them runs. Nearly all of them follow one pattern: choose
 * the relation symbol from a unity check, write a header and the main equation, add "where"
 * explanations (some with nested sub-lists), then return the block text.
 */
using System;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.SNIP
{
    /// <summary>
    /// SNIP-specific implementation of the anchorage formula generator; every override renders from
    /// the single BoltCheckResData held in ctx, and the methods that have no SNIP counterpart here
    /// return an empty string.
    /// </summary>
    public class AnchorFormulasSNIP : AnchorageFormulasGenerator
    {
        public AnchorFormulasSNIP()
        {}

        #region Variables 

        /// <summary>
        /// Result data for the anchor currently being reported. It is assigned only in GetFormulas,
        /// so every other method depends on that call having run first; before it, ctx is null and
        /// any member access throws.
        /// </summary>
        private BoltCheckResData ctx { get; set; }

        #endregion Variables 

        /// <summary>
        /// Renders the steel tensile resistance block: N_ult,s compared with the anchor tension
        /// force, followed by the explanations of A_sa, R_ba, k_0 and gamma_c.
        /// </summary>
        public override string GetAnchorSteelTensionResistanceFormula()
        {
			// A unity check at or below 1 means the resistance covers the force, so the relation
			// shown is ">=", otherwise "<". For example, 0.85 and exactly 1.0 both give ">=",
			// while 1.02 gives "<".
			string sign = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(Explanations.TensileRes, CodeReferences.SNIP.Anchor_Tension);
            // The left-hand value is the computed resistance BoltTensionResistance and the
            // right-hand value is BoltTensionForce, both in the report force unit; the formula
            // text is only the label and is not evaluated here.
            formulasBlock.NewEquation("N_{ult,s} = \\dfrac{A_{sa} \\cdot R_{ba} \\cdot \\gamma_c}{k_0} =", ToStr(ctx.BoltTensionResistance), ForceUnitStr, sign, "N =", ToStr(ctx.BoltTensionForce), ForceUnitStr);
            formulasBlock.NewPlainHtml(Explanations.Where);
            // Each explanation converts its stored value with a named unit convertor before
            // printing, so the report unit follows the convertor, not the raw field.
            formulasBlock.AddNewExplanation("A_{sa} =", ToStr(ctx.ConnectorTensileArea, GALVENO.Unit.Convertors.SectionAreaInMM2), AreaUnitStr, Explanations.Asa_SNIP);
            // R_ba is shown as 0.8 times R_byn; the sub-formula and the R_byn line are wrapped as
            // a nested list under the R_ba explanation, so the reader sees how the printed
            // Rba_SNIP value is composed.
            string rbaExp = FormulasBlock.GetNewFormula("R_{ba} = " + ToStr(0.8, true) + "\\cdot R_{byn}", Explanations.Where.ToLower());
            string rbynExp = FormulasBlock.GetNewExplanation("R_{byn} =", ToStr(ctx.ConnectorFy, GALVENO.Unit.Convertors.YieldStrengthInMpa), StressUnitStr, Explanations.Rbyn_SNIP);
            // Nesting order: the text of the R_ba explanation, then an outer list holding the
            // formula, then a list item containing an inner list with R_byn.
            string rbaInfo = Explanations.Rba_SNIP + FormulasBlock.UlWrapper(rbaExp + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(rbynExp)));
            formulasBlock.AddNewExplanation("R_{ba} =", ToStr(ctx.Rba_SNIP, GALVENO.Unit.Convertors.YieldStrengthInMpa), StressUnitStr, rbaInfo, true);
            formulasBlock.AddNewExplanation("k_0 =", ToStr(ctx.CoeffK0SNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.CoeffK0SNIP);
            // The gamma_c value printed here is PhiBoltTensionShear; the same field appears as
            // gamma_c in the shear and stand-off bending blocks too.
            formulasBlock.AddNewExplanation("\\gamma_c =", ToStr(ctx.PhiBoltTensionShear, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaC_SNIP);

            // Every builder in this class flushes its collected explanations with GetExplanations
            // after the last AddNewExplanation, then adds one blank line, and only then reads the
            // finished block.
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Renders the concrete cone breakout resistance in tension for the anchor group, including
        /// the derivation of N_n,c^0, h_ef', A_c,N^0 and the psi factors.
        /// </summary>
        public override string GetConeTensionBreakOutResistanceFormula()
		{
			FormulasBlock formulasBlock = new FormulasBlock();

			// A failed cone calculation takes priority: only the failure note is written, and this
			// happens even when the check type would otherwise skip the block.
			if (ctx.ConcreteConeCheckInTensionFailed)
			{
				formulasBlock.NewPlainHtml(Explanations.ConcreteConeCheckInTensionFailed, true);
				formulasBlock.GetExplanations();
				formulasBlock.NewBlankLine(1);
				return formulasBlock.GetFormulasBlock();
			}
			// When the anchorage's cone breakout check type does not apply the tension cone check,
			// the method returns an empty string instead of an empty block.
			if (!AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(ctx.ConeBreakoutCheckType))
			{
				return string.Empty;
			}

			string sign = ctx.UnityCheckConeTensionRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            formulasBlock.NewHeader(Explanations.TensionBreakoutRes, CodeReferences.SNIP.Anchor_TensionBreakout);

            // List of anchors included in group:
            System.Text.StringBuilder ancList = new System.Text.StringBuilder();
            // Lists the anchor IDs that form the breakout group as "A1, A2, ...". A null ID list
            // is treated as empty.
            ancList.Append(Explanations.TensionBreakoutGroupCheck + System.Environment.NewLine);
            foreach (var anc in ctx.ListOfAncAnchorIDs ?? new List<int>())
            {
                ancList.Append("A" + anc.ToString() + ", ");
            }
            // With at least one ID, dropping the last two characters removes the trailing ", "
            // left by the loop; for IDs 3 and 5 the text becomes "A3, A5".
            formulasBlock.NewPlainHtml(ancList.ToString(0, ancList.Length - 2), true);

            string nrkcFormula = "N_{ult,c}= \\dfrac{N_{n,c}^0}{\\gamma_{bt} \\cdot \\gamma_{Nc}} \\cdot"
                + " \\dfrac{A_{c,N}}{A_{c,N}^0} \\cdot \\psi_{s,N} \\cdot \\psi_{re,N} \\cdot \\psi_{ec,N} PSIMNCOEF =";
            // The psi_M,N term is written into the equation only when PsiMN is non-zero. With
            // PsiMN = 0 the placeholder is removed, and the formula ends at psi_ec,N.
            nrkcFormula = nrkcFormula.Replace("PSIMNCOEF", ctx.PsiMN != 0 ? "\\cdot \\psi_{M,N}" : string.Empty);

            // The compared load is FtAnc, the group tension N_na,g, rather than a single anchor's
            // tension.
            formulasBlock.NewEquation(nrkcFormula, ToStr(ctx.ConeBreakoutResistance), ForceUnitStr,
                sign, "N_{na,g} =", ToStr(ctx.FtAnc), ForceUnitStr);
            formulasBlock.NewPlainHtml(Explanations.Where);
            formulasBlock.AddNewExplanation("N_{na,g} =", ToStr(ctx.FtAnc), ForceUnitStr, Explanations.FtAnc);
            
            // c_cr,N and s_cr,N are built once here and reused later as nested explanations under
            // A_c,N^0 and psi_s,N (critLength) and under psi_ec,N (criticalSpacingExp).
            string critLength = FormulasBlock.GetNewExplanation("c_{cr,N} = " + ToStr(1.5, true) + "\\cdot h_{ef}' =", ToStr(ctx.cCrN_SNIP, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.cCrN_SNIP);
            string criticalSpacingExp = FormulasBlock.GetNewExplanation("s_{cr,N}= 2 \\cdot c_{cr,N} =", ToStr(ctx.sCrN_SNIP, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.sCrN_SNIP);
			string effectiveHeight = FormulasBlock.GetNewExplanation("h_{ef}' =", ToStr(ctx.Heff, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.heff);

            string heffRedExp = string.Empty;
			string heffPrimeExp = string.Empty;
			// When h_ef is reduced, the h_ef' formula gains a "- h_eff,red" term and the reduction
			// amount is listed. Otherwise heffRedExp stays empty, so the concatenation below adds
			// nothing for it.
			if (ctx.IsHeffReduced)
			{
                // Both branches print the same ctx.Heff value as h_ef'; only the formula text and
                // the extra explanation differ.
                heffPrimeExp = FormulasBlock.GetNewExplanation("h_{ef}' = \\text{min}(h_{ef}, \\text{max}(\\dfrac{c_{max}}{c_{cr,N}} \\cdot h_{ef}, \\dfrac{s_{max}}{s_{cr,N}} \\cdot h_{ef})) - h_{eff,red} =", ToStr(ctx.Heff, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.heff_SNIP, Explanations.Where.ToLower());

                heffRedExp = FormulasBlock.GetNewExplanation("h_{eff,red} =", ToStr(ctx.HeffReduction, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.heffReduction);
			}
			else
			{
				heffPrimeExp = FormulasBlock.GetNewExplanation("h_{ef}' = \\text{min}(h_{ef}, \\text{max}(\\dfrac{c_{max}}{c_{cr,N}} \\cdot h_{ef}, \\dfrac{s_{max}}{s_{cr,N}} \\cdot h_{ef})) =", ToStr(ctx.Heff, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.heff_SNIP, Explanations.Where.ToLower());
			}

			string effectiveEmb = FormulasBlock.GetNewExplanation("h_{ef} = ", ToStr(ctx.Hemb, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.Hef_SNIP);
			string edgeDisMax = FormulasBlock.GetNewExplanation("c_{max}= ", ToStr(ctx.CaMax, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.caMax);
			string critSpacingMax = FormulasBlock.GetNewExplanation("s_{max}= ", ToStr(ctx.S_AncMax, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.sMax);

            // h_ef' is followed by a nested list of its inputs: h_ef (Hemb), c_max, s_max, and the
            // reduction when present.
            string heffInfo = heffPrimeExp + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(effectiveEmb + edgeDisMax + critSpacingMax + heffRedExp));

            // The nested tree for N_n,c^0 is k_1, then R_b,n, then the full h_ef' derivation,
            // which itself carries its own sub-list.
            string nrkc0Formula = FormulasBlock.GetNewFormula("N_{n,c}^0 = k_1 \\cdot \\sqrt{R_{b,n}} \\cdot h_{ef}^{" + ToStr(1.5, true) + "}", Explanations.Where.ToLower());
            string k1Exp = FormulasBlock.GetNewExplanation("k_1 =", ToStr(ctx.CoeffK1ConeBreakOut, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.coeffK1Nnc0_SNIP);
            string rbnExp = FormulasBlock.GetNewExplanation("R_{b,n}=", ToStr(ctx.Fc, GALVENO.Unit.Convertors.concreteStrengthInMpa), StressUnitStr, Explanations.Rbn_SNIP);

            // Explanations.Nnc0_SNIP is the caption, followed by the formula and a sub-list of
            // k1Exp, rbnExp and heffInfo.
            string nrkc0Info = Explanations.Nnc0_SNIP + FormulasBlock.UlWrapper(nrkc0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(k1Exp + rbnExp + heffInfo)));

            formulasBlock.AddNewExplanation("N_{n,c}^0 =", ToStr(ctx.Nrkc0), ForceUnitStr, nrkc0Info, true);

            formulasBlock.AddNewExplanation("A_{c,N} =", ToStr(ctx.Acn, GALVENO.Unit.Convertors.SectionAreaInMM2), AreaUnitStr, Explanations.Acn_SNIP);

            // A_c,N^0 is written as s_cr,N squared, but its nested list shows c_cr,N (critLength),
            // whose text already states s_cr,N = 2·c_cr,N.
            string acn0Formula = FormulasBlock.GetNewFormula("A_{c,N}^0 = s_{cr,N}^2", Explanations.Where.ToLower());

            string acn0Info = Explanations.Acn0_SNIP + FormulasBlock.UlWrapper(acn0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(critLength)));

            formulasBlock.AddNewExplanation("A_{c,N}^0 =", ToStr(ctx.Acn0, GALVENO.Unit.Convertors.SectionAreaInMM2), AreaUnitStr, acn0Info, true);

            // psi_s,N is 0.7 + 0.3·c/c_cr,N capped at 1. With c = c_cr,N it gives 1.0; with c = 0
            // it gives 0.7. The printed value is ctx.PsiSn, not recomputed here.
            string psisnFormula = FormulasBlock.GetNewFormula("\\psi_{s,N} =" + ToStr(0.7, true) + "+" + ToStr(0.3, true) + "\\cdot \\dfrac{c}{c_{cr,N}} \\le 1", Explanations.Where.ToLower());
            string cMinExp = FormulasBlock.GetNewExplanation("c=", ToStr(ctx.CaMin, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.cMin_SNIP);

            string psisnInfo = Explanations.psiSn_SNIP + FormulasBlock.UlWrapper(psisnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(cMinExp + critLength)));

            formulasBlock.AddNewExplanation("\\psi_{s,N} =", ToStr(ctx.PsiSn, GALVENO.Unit.Convertors.PureNumeric), null, psisnInfo, true);

            // psi_re,N is shown as 0.5 + h_ef/200, capped at 1. For example, h_ef = 100 gives 1.0,
            // and h_ef = 60 gives 0.8.
            string psirenFormula = FormulasBlock.GetNewFormula("\\psi_{re,N} =" + ToStr(0.5, true) + " + \\dfrac{h_{ef}}{200} \\le 1", Explanations.Where.ToLower());
            string hefExp = FormulasBlock.GetNewExplanation("h_{ef} =", ToStr(ctx.Hemb, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.Hef_SNIP);
            string psirenInfo = Explanations.psiRen_SNIP + FormulasBlock.UlWrapper(psirenFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hefExp)));

            formulasBlock.AddNewExplanation("\\psi_{re,N} =", ToStr(ctx.PsiRen, GALVENO.Unit.Convertors.PureNumeric), null, psirenInfo, true);

            string psiecnFormula = FormulasBlock.GetNewFormula("\\psi_{ec,N} = \\psi_{ecx,N} \\cdot \\psi_{ecy,N}", Explanations.Where.ToLower());
            // Each eccentricity factor is 1/(1 + 2·e/s_cr,N). With e = 0 it is 1; with e equal to
            // s_cr,N/2 it is 0.5. The x and y factors are multiplied to give psi_ec,N.
            string psiecnxExp = FormulasBlock.GetNewExplanation("\\psi_{ecx,N} = \\dfrac{1}{1 + \\frac{2 \\cdot e_{x,N}}{s_{cr,N}}} =", ToStr(ctx.PsiEcNx, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.psiEcnX_SNIP);
            string eccNxExp = FormulasBlock.GetNewExplanation("e_{x,N} =", ToStr(ctx.EccNx, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.eNx);
            string psiecnyExp = FormulasBlock.GetNewExplanation("\\psi_{ecy,N} = \\dfrac{1}{1 + \\frac{2 \\cdot e_{y,N}}{s_{cr,N}}} =", ToStr(ctx.PsiEcNy, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.psiEcnY_SNIP);
            string eccNyExp = FormulasBlock.GetNewExplanation("e_{y,N} =", ToStr(ctx.EccNy, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.eNy);

            string psiecnInfo = Explanations.psiEcn_SNIP + FormulasBlock.UlWrapper(psiecnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psiecnxExp + eccNxExp + psiecnyExp + eccNyExp + criticalSpacingExp)));

            formulasBlock.AddNewExplanation("\\psi_{ec,N} =", ToStr(ctx.PsiEcn, GALVENO.Unit.Convertors.PureNumeric), null, psiecnInfo, true);

            // gamma_bt and gamma_Nc are listed as plain explanations because they are the divisors
            // of N_n,c^0 in the main equation.
            formulasBlock.AddNewExplanation("\\gamma_{bt} =", ToStr(ctx.GammaBt_SNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaBt_SNIP);
            formulasBlock.AddNewExplanation("\\gamma_{Nc} =", ToStr(ctx.GammaNc_SNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaNc_SNIP);

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Renders the pull-out resistance: N_ult,p compared with the anchor tension force, with
        /// the bearing area A_h derived according to the anchor head type.
        /// </summary>
        public override string GetConcretePulloutResistanceFormula()
        {
            
			string sign = ctx.UnityCheckConcretePullOutRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(Explanations.PulloutRes, CodeReferences.SNIP.Anchor_Pullout);
            formulasBlock.NewEquation("N_{ult,p} = \\dfrac{N_{n,p} \\cdot \\psi_c}{\\gamma_{bt} \\ \\gamma_{Np}} =", ToStr(ctx.ConcretePullOutResistance), ForceUnitStr, sign, "N =", ToStr(ctx.BoltTensionForce), ForceUnitStr);
            formulasBlock.NewPlainHtml(Explanations.Where);

            // This sub-formula has no "where" suffix because it is the only item under the
            // NnpPsiC_SNIP caption.
            string nnpformula = FormulasBlock.GetNewFormula("N_{n,p} \\cdot \\psi_c = k_2 \\cdot A_h \\cdot R_{bn}");
            string nnpInfo = Explanations.NnpPsiC_SNIP + FormulasBlock.UlWrapper(nnpformula);

            formulasBlock.AddNewExplanation("N_{n,p} \\cdot \\psi_c = ", ToStr(ctx.ConcretePullOutResistance), ForceUnitStr, nnpInfo, true);
            formulasBlock.AddNewExplanation("k_2 =", ToStr(ctx.CoeffK2PullOut, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.CoeffK2PullOut_SNIP);

            // d_h is the washer size taken from AnchorTypeSize, shown with the limit d_h <= 6·t_h
            // + d. Its nested list gives t_h and the shank diameter d.
            string washerTh = FormulasBlock.GetNewConstrainedExplanation("d_h =", ToStr(ctx.AnchorTypeSize, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, "\\le 6 \\cdot t_h + d", Explanations.WasherSize, Explanations.Where.ToLower());
            string washerMinTh = FormulasBlock.GetNewExplanation("t_h \\ge \\frac{d_h - d}{6} =", ToStr(ctx.WasherThickness, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.ThHead);

            string diameter = FormulasBlock.GetNewExplanation("d=", ToStr(ctx.ConnectorDiameter, GALVENO.Unit.Convertors.SectionDiameterInMm), LengthUnitStr, Explanations.ShankDiameter);
            
            string washerInfo = washerTh + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(washerMinTh + diameter));

            // ah and ahInfo are set only for round and rectangular washers. For a round washer,
            // A_h = pi/4·(d_h² - d²) with the washer explanation nested. For a rectangular one,
            // A_h = a_wp² - pi/4·d², with a_wp read from the same AnchorTypeSize field.
            string ah;
            string ahInfo = null;

            if (ctx.AnchorType == AnchorType.RoundWasher)
            {
                ah = FormulasBlock.GetNewFormula("A_h = \\frac{\\pi}{4} \\cdot \\left( d_h^2 - d^2 \\right)", Explanations.Where.ToLower());
                ahInfo = Explanations.Ah + FormulasBlock.UlWrapper(ah + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(washerInfo)));
            }
            else if(ctx.AnchorType == AnchorType.RectWasher)
            {
                ah = FormulasBlock.GetNewFormula("A_h = a_{wp}^2 - \\frac{\\pi}{4} \\cdot d^2", Explanations.Where.ToLower());
                string washerSize = FormulasBlock.GetNewExplanation("a_{wp} =", ToStr(ctx.AnchorTypeSize, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.rectWasherSize);
                ahInfo = Explanations.Ah_SNIP + FormulasBlock.UlWrapper(ah + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(washerSize + diameter)));
            }

            // The printed A_h is ctx.Ah. The branch above changes only the explanatory text, not
            // the value.
            formulasBlock.AddNewExplanation("A_h=", ToStr(ctx.Ah, GALVENO.Unit.Convertors.SectionAreaInMM2), AreaUnitStr, ahInfo, true);

            formulasBlock.AddNewExplanation("R_{bn} =", ToStr(ctx.Fc, GALVENO.Unit.Convertors.concreteStrengthInMpa), StressUnitStr, Explanations.Rbn_SNIP);
            formulasBlock.AddNewExplanation("\\gamma_{bt} =", ToStr(ctx.GammaBt_SNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaBt_SNIP);
            formulasBlock.AddNewExplanation("\\gamma_{Np} =", ToStr(ctx.GammaNp_SNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaNp_SNIP);

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Concrete blowout is not reported under SNIP, so the method returns an empty string.
        /// </summary>
        public override string GetConcreteBlowoutResistanceFormula()
        {
            // N/A - skip
            return string.Empty;
        }

        /// <summary>
        /// Dispatches on base plate contact: ShearCorner uses the lever-arm (bending) shear model,
        /// and every other contact type uses the plain shear formula.
        /// </summary>
        public override string GetAnchorSteelShearResistanceFormula()
        {
            if (ctx.BasePlateContactType == BasePlateContactType.ShearCorner)
            {
                return GetAnchorSteelShearResistanceFormulaLeverArm();
            }

			return GetAnchorSteelShearResistanceFormulaDefault();
        }

		/// <summary>
		/// Plain steel shear: V_ult,s = R_bs·A_b·gamma_b·gamma_c, compared with BoltShearForce. The
		/// stand-off shear block also reuses this method.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaDefault()
		{
			// Uses UnityCheckShear, while the lever-arm variant uses UnityCheckShearRes. Each
			// variant must read the unity check that matches the resistance it prints.
			string sign = ctx.UnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(Explanations.ShearCheck, CodeReferences.SNIP.BoltShear);
			formulasBlock.NewEquation("V_{ult,s} = R_{bs} \\cdot A_b \\cdot \\gamma_b \\cdot \\gamma_c =", ToStr(ctx.BoltShearResistanceAnchor), ForceUnitStr, sign, "V_{na} =", ToStr(ctx.BoltShearForce), ForceUnitStr);
			formulasBlock.NewPlainHtml(Explanations.Where);
			formulasBlock.AddNewExplanation("R_{bs} =", ToStr(ctx.Rbs_SNIP, GALVENO.Unit.Convertors.YieldStrengthInMpa), StressUnitStr, Explanations.Rbs);
			formulasBlock.AddNewExplanation("A_b =", ToStr(ctx.ConnectorGrossArea, GALVENO.Unit.Convertors.SectionAreaInMM2), AreaUnitStr, Explanations.AbGross);

            formulasBlock.AddNewExplanation("\\gamma_b =", ToStr(ctx.GammaB_ShearSNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaB);

            formulasBlock.AddNewExplanation("\\gamma_c =", ToStr(ctx.PhiBoltTensionShear, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaC);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Lever-arm shear: the resistance is M_n,s/l_s times gamma_b and gamma_c. The nested
		/// explanations show M_n,s reduced by axial use, M_n,s^0 from the section modulus, and l_s
		/// from the plate, mortar and diameter.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaLeverArm()
		{
			string sign = ctx.UnityCheckShearRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(Explanations.ShearRes, CodeReferences.SNIP.Anchor_Shear_LeverArm);
			formulasBlock.NewEquation("V_{ult,s} = \\dfrac{M_{n,s}}{l_s} \\cdot \\gamma_b \\cdot \\gamma_c =", ToStr(ctx.BoltShearResistanceAnchorLeverArm), ForceUnitStr, sign, "V_{Ed} =", ToStr(ctx.BoltShearForce), ForceUnitStr);
			formulasBlock.NewPlainHtml(Explanations.Where);
			formulasBlock.AddNewExplanation("\\alpha_M =", ToStr(ctx.AlphaM, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.EN_AlphaM);

			// M_n,s = M_n,s^0·(1 - N_an/N_ult,s). With tension at half the tensile resistance, the
			// available bending moment halves; at full tensile use it reaches zero.
			string mns = FormulasBlock.GetNewFormula("M_{n,s} = M_{n,s}^0 \\cdot \\left( 1 - \\frac{N_{an}}{N_{ult,s}} \\right)", Explanations.Where.ToLower());
			string nan = FormulasBlock.GetNewExplanation("N_{an} =", ToStr(ctx.BoltTensionForce), ForceUnitStr, Explanations.TensileForce);
			string nults = FormulasBlock.GetNewExplanation("N_{ult,s} = ", ToStr(ctx.BoltTensionResistance), ForceUnitStr, Explanations.TensileStrength);

			string mnseExp = Explanations.Mrks + FormulasBlock.UlWrapper(mns + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(nan + nults)));

			formulasBlock.AddNewExplanation("M_{ns,s} =", ToStr(ctx.MnsSNIP, GALVENO.Unit.Convertors.InternalMoment), MomentUnitStr, mnseExp, true);

			string mns0 = FormulasBlock.GetNewFormula("M_{n,s}^0 =" + ToStr(1.2, true) + "\\cdot W_{el} \\cdot R_{bun}", Explanations.Where.ToLower());
			// When the shear plane passes through the thread, W_el and the diameter line use the
			// stress diameter d_s (ctx.ds). Otherwise they use the nominal diameter d. The text
			// and the value source change together.
			string wel = FormulasBlock.GetNewExplanation(!ctx.ShearPlaneThread ? "W_{el} = \\frac{\\pi \\cdot d^3}{32} =" : "W_{el} = \\frac{\\pi \\cdot d_s^3}{32} =", ToStr(ctx.Wel, GALVENO.Unit.Convertors.SectionModulusInMM3), Length3UnitStr, Explanations.Wel);
			string dia = !ctx.ShearPlaneThread ? FormulasBlock.GetNewExplanation("d = ", ToStr(ctx.ConnectorDiameter, GALVENO.Unit.Convertors.SectionDiameterInMm), LengthUnitStr, Explanations.dBolt) : FormulasBlock.GetNewExplanation("d_s = ", ToStr(ctx.ds, GALVENO.Unit.Convertors.SectionDiameterInMm), LengthUnitStr, Explanations.ds);
			string fu = FormulasBlock.GetNewExplanation("R_{bun} =", ToStr(ctx.ConnectorFu, GALVENO.Unit.Convertors.concreteStrengthInMpa), StressUnitStr, Explanations.fuf);

			string mnsExp = Explanations.Mrks0 + FormulasBlock.UlWrapper(mns0 + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(wel + dia + fu)));

			formulasBlock.AddNewExplanation("M_{n,s}^0 =", ToStr(ctx.Mns0_SNIP, GALVENO.Unit.Convertors.InternalMoment), MomentUnitStr, mnsExp, true);

			// l_s = (0.5·d_nom + t_mortar + 0.5·t_bp)/alpha_M. For example, d_nom 20, mortar 30
			// and plate 20 give 50 before dividing by alpha_M, and alpha_M = 2 gives 25.
			string ls = FormulasBlock.GetNewFormula("l_s = \\left(" + ToStr(0.5, true) + "\\cdot d_{nom} + t_{mortar} +" + ToStr(0.5, true) + "\\cdot t_{bp} \\right) / \\alpha_M", Explanations.Where.ToLower());
			string alphaM = FormulasBlock.GetNewExplanation("\\alpha_M =", ToStr(ctx.AlphaM, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.leverArmA3);
			string mortar = FormulasBlock.GetNewExplanation("t_{mortar} = ", ToStr(ctx.GroutTh, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.GroutThickness);
			string bpth = FormulasBlock.GetNewExplanation("t_{bp} = ", ToStr(ctx.BasePlateTh, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.BasePlateTh);

			string lsExp = Explanations.leverArmShear + FormulasBlock.UlWrapper(ls + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(alphaM + mortar + bpth)));

			formulasBlock.AddNewExplanation("l_s =", ToStr(ctx.LeverArm, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, lsExp, true);

			formulasBlock.AddNewExplanation("\\gamma_b =", ToStr(ctx.GammaB_ShearSNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaB);

			formulasBlock.AddNewExplanation("\\gamma_c =", ToStr(ctx.PhiBoltTensionShear, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaC);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}
		
		/// <summary>
		/// Renders the concrete edge breakout resistance in shear for the anchor group, including
		/// V_Rk,c^0 with its alpha/beta exponents and the A_c,V^0 and psi factor derivations.
		/// </summary>
		public override string GetShearBreakoutResistanceFormula()
        {
            FormulasBlock formulasBlock = new FormulasBlock();
            // As in tension, a failed shear cone calculation writes only its note and wins over
            // the applicability test below.
            if (ctx.ConcreteConeCheckInShearFailed)
			{
				formulasBlock.NewPlainHtml(Explanations.ConcreteConeCheckInShearFailed, true);
				formulasBlock.GetExplanations();
				formulasBlock.NewBlankLine(1);
				return formulasBlock.GetFormulasBlock();
			}
			// Besides the check type, a stored resistance of exactly zero also suppresses the
			// block.
			if (!AnchorageTypeFactory.ApplyShearConeBreakoutCheck(ctx.ConeBreakoutCheckType) || ctx.ConcreteShearBreakOutResistance == 0)
			{
				// not calculable, return empty formulas
				return string.Empty;
			}

			string sign = ctx.UnityCheckConcreteShearBreakOutRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			formulasBlock.NewHeader(Explanations.ShearBreakoutRes_EN, CodeReferences.SNIP.Anchor_ShearBreakout);

            // List of anchors included in group:
            System.Text.StringBuilder ancList = new System.Text.StringBuilder();
            ancList.Append(Explanations.ShearBreakoutGroupCheck_EN + System.Environment.NewLine);
            // Lists the anchor IDs in the shear group from ListOfAvcAnchorIDs, which is a separate
            // list from the tension group list.
            foreach (var anc in ctx.ListOfAvcAnchorIDs ?? new List<int>())
            {
                ancList.Append("A" + anc.ToString() + ", ");
            }
            formulasBlock.NewPlainHtml(ancList.ToString(0, ancList.Length - 2), true);

            // The CR/LF and tab characters in the equation text are written into the output string
            // unchanged.
            formulasBlock.NewEquation(
				"V_{ult,c} = \\dfrac{V_{n,c}^0}{\\gamma_{bt} \\cdot \\gamma_{Vc}} \\cdot \\dfrac{A_{c,V}}{A_{c,V}^0}\r\n\t\t\t\t\t\t\t\t\t\t" +
				"\\cdot \\psi_{s,V} \\cdot \\psi_{h,V} \\cdot \\psi_{ec,V} \\cdot \\psi_{re,V} =",
				ToStr(ctx.ConcreteShearBreakOutResistance), ForceUnitStr,
				sign, "V_{na,g} =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce), ForceUnitStr);
			formulasBlock.NewPlainHtml(Explanations.Where);
			formulasBlock.AddNewExplanation("V_{na,g} =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce), ForceUnitStr, Explanations.Vg);

			string hef = FormulasBlock.GetNewExplanation("h_{ef}=", ToStr(ctx.Hemb, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.Hemb);
			string lfExp;
			// The l_f formula text depends on ConnectorDiameter in the stored units. Below 0.024
			// it shows min(h_ef, 12·d); at 0.024 or above it shows min(h_ef, max(8·d, 300 mm)).
			// For example, 0.020 takes the first form and 0.024 the second. Both branches print
			// the same ctx.Lf.
			if (ctx.ConnectorDiameter < 0.024)
			{
				lfExp = FormulasBlock.GetNewExplanation("l_f = \\text{min} \\left( h_{ef}, 12 \\cdot d \\right) =", ToStr(ctx.Lf, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.Lf_SNIP, Explanations.Where.ToLower());
			}
			else
			{
				lfExp = FormulasBlock.GetNewExplanation("l_f = \\text{min} \\left( h_{ef}, \\text{max} \\left( 8 \\cdot d, 300 \\text{mm} \\right) \\right)=", ToStr(ctx.Lf, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.Lf_SNIP, Explanations.Where.ToLower());
			}

			string diameter = FormulasBlock.GetNewExplanation("d_{nom} =", ToStr(ctx.ConnectorDiameter, GALVENO.Unit.Convertors.SectionDiameterInMm), LengthUnitStr, Explanations.dAncNom);

			string lfInfo = lfExp + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hef + diameter));

			// The exponents are alpha = 0.1·(l_f/c_1)^0.5 and beta = 0.1·(d_nom/c_1)^0.2. They are
			// printed from CoeffAlpha and CoeffBeta, and the nested list shows their inputs.
			string vrkc0 = FormulasBlock.GetNewFormula("V_{Rk,c}^0 = k_3 \\cdot d_{nom}^\\alpha \\cdot l_f^\\beta \\cdot \\sqrt{R_{b,n}} \\cdot c_1^{" + ToStr(1.5, true) + "}", Explanations.Where.ToLower());
			string k3 = FormulasBlock.GetNewExplanation("k_3 =", ToStr(ctx.CoeffK3EdgeFailure_SNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.coeffK3_SNIP);
			string alphaExp = FormulasBlock.GetNewExplanation("\\alpha =" + ToStr(0.1, true) + "\\cdot \\left( \\frac{l_f}{c_1} \\right) ^{" + ToStr(0.5, true) + "} =", ToStr(ctx.CoeffAlpha, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.coeffAlpha);
			string betaExp = FormulasBlock.GetNewExplanation("\\beta =" + ToStr(0.1, true) + "\\cdot \\left( \\frac{d_{nom}}{c_1} \\right) ^{" + ToStr(0.2, true) + "} =", ToStr(ctx.CoeffBeta, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.coeffBeta);
			string rbn = FormulasBlock.GetNewExplanation("R_{b,n} =", ToStr(ctx.Fc, GALVENO.Unit.Convertors.concreteStrengthInMpa), StressUnitStr, Explanations.Rbn_SNIP);
			// When c_1 was reduced for the A_c,V calculation, c_1 is shown with its limit
			// max(h/1.5, c_2,max/1.5, s/3). Otherwise it is shown as a plain value. The same c1
			// string is reused under A_c,V^0, psi_s,V, psi_h,V and psi_ec,V.
			string c1 = ctx.IsCa1ReducedInAvcCalculation
				? FormulasBlock.GetNewConstrainedExplanation("c_1=", ToStr(ctx.C1, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, "\\le \\text{max} \\left( \\frac{h}{" + ToStr(1.5, true) + "}, \\frac{c_{2,max}}{" + ToStr(1.5, true) + "}, \\frac{s}{3} \\right)", Explanations.c1ShearBreakOut)
				: FormulasBlock.GetNewExplanation("c_1=", ToStr(ctx.C1, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.c1ShearBreakOut_SNIP);

			string vrkc0Info = Explanations.Vnc0_SNIP + FormulasBlock.UlWrapper(vrkc0 + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(k3 + diameter + alphaExp + lfInfo + betaExp + rbn + c1)));

			formulasBlock.AddNewExplanation("V_{Rk,c}^0 =", ToStr(ctx.Vrkc0), ForceUnitStr, vrkc0Info, true);

			formulasBlock.AddNewExplanation("A_{c,V} =", ToStr(ctx.Acv, GALVENO.Unit.Convertors.SectionAreaInMM2), AreaUnitStr, Explanations.Acv_SNIP);

			string acv0 = FormulasBlock.GetNewFormula("A_{c,V}^0 =" + ToStr(4.5, true) + "\\cdot c_1^2", Explanations.Where.ToLower());

			string acv0Info = Explanations.Acv0_SNIP + FormulasBlock.UlWrapper(acv0 + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(c1)));

			formulasBlock.AddNewExplanation("A_{c,V}^0 =", ToStr(ctx.Acv0, GALVENO.Unit.Convertors.SectionAreaInMM2), AreaUnitStr, acv0Info, true);

			// psi_s,V = 0.7 + 0.3·c_2/(1.5·c_1), capped at 1. For example, c_2 = 1.5·c_1 gives
			// 1.0, and c_2 = 0 gives 0.7.
			string psisv = FormulasBlock.GetNewFormula("\\psi_{s,V} =" + ToStr(0.7, true) + "+" + ToStr(0.3, true) + "\\cdot \\dfrac{c_2}{" + ToStr(1.5, true) + "\\cdot c_1} \\le 1", Explanations.Where.ToLower());
			string c2Exp = FormulasBlock.GetNewExplanation("c_2=", ToStr(ctx.C2, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.c2_SNIP);

			string psivTmp = c1 + c2Exp;
			// The inputs of the c_1 limit (h, c_2,max and s) are listed only when that limit is
			// displayed, so the psi_s,V sub-list carries the three values the constraint names.
			if (ctx.IsCa1ReducedInAvcCalculation)
			{
				string hcD = FormulasBlock.GetNewExplanation("h=", ToStr(ctx.Hc, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.hc);
				string ca2MaxExp = FormulasBlock.GetNewExplanation("c_{2,max}=", ToStr(ctx.CaPerpMax, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.c2max);
				string sSchear = FormulasBlock.GetNewExplanation("s =", ToStr(ctx.SshearBreakout, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.spacingMaxFastenerGroup);

				psivTmp += hcD + ca2MaxExp + sSchear;
			}

			string psisvInfo = Explanations.psiSv_SNIP + FormulasBlock.UlWrapper(psisv + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psivTmp)));

			formulasBlock.AddNewExplanation("\\psi_{s,V} =", ToStr(ctx.PsiSv, GALVENO.Unit.Convertors.PureNumeric), null, psisvInfo, true);
			// psi_h,V = (1.5·c_1/h)^0.5 with a lower bound of 1. For example, c_1 = 200 and h =
			// 150 give 2^0.5 ≈ 1.41, and a thick member with h >= 1.5·c_1 stays at 1.
			string psihv = FormulasBlock.GetNewFormula("\\psi_{h,V} = \\left( \\dfrac{" + ToStr(1.5, true) + "\\cdot c_1}{h} \\right) ^{" + ToStr(0.5, true) + "} \\ge 1", Explanations.Where.ToLower());

			string hc = FormulasBlock.GetNewExplanation("h=", ToStr(ctx.Hc, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.hc);

			string psihvInfo = Explanations.psiHv_SNIP + FormulasBlock.UlWrapper(psihv + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hc + c1)));

			formulasBlock.AddNewExplanation("\\psi_{h,V} =", ToStr(ctx.PsiHv, GALVENO.Unit.Convertors.PureNumeric), null, psihvInfo, true);
			string psiecv = FormulasBlock.GetNewFormula("\\psi_{ec,V} = \\dfrac{1}{1 + \\frac{2 \\cdot e_V}{3 \\cdot c_1}} \\le 1", Explanations.Where.ToLower());
			string ecc = FormulasBlock.GetNewExplanation("e_V =", ToStr(ctx.EccV, GALVENO.Unit.Convertors.LengthInMM), LengthUnitStr, Explanations.eV);

			string psiecvInfo = Explanations.psiEcv_SNIP + FormulasBlock.UlWrapper(psiecv + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ecc + c1)));

			formulasBlock.AddNewExplanation("\\psi_{ec,V} =", ToStr(ctx.PsiEcv, GALVENO.Unit.Convertors.PureNumeric), null, psiecvInfo, true);

			// psi_alpha,V = sqrt(1/(cos²alpha_V + (0.4·sin alpha_V)²)), with a lower bound of 1.
			// It is 1 at 0°; at 90° the denominator is 0.16, which gives 2.5.
			string psiv = FormulasBlock.GetNewFormula("\\psi_{\\alpha,V} = \\sqrt{\\frac{1}{(\\cos \\alpha_V)^2 + (" + ToStr(0.4, true) + " \\cdot \\sin \\alpha_V)^2}} \\ge 1", Explanations.Where.ToLower());
			string alphaVExp = FormulasBlock.GetNewExplanation("\\alpha_V=", ToStr(ctx.AlphaV, GALVENO.Unit.Convertors.Angle), AngleUnitStr, Explanations.alphaVaus);

			string psivInfo = Explanations.psiAlphaV_SNIP + FormulasBlock.UlWrapper(psiv + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(alphaVExp)));

			formulasBlock.AddNewExplanation("\\psi_{\\alpha,V} =", ToStr(ctx.PsiAlphaV, GALVENO.Unit.Convertors.PureNumeric), null, psivInfo, true);
			// psi_alpha,V is listed among the explanations but is not one of the factors written
			// in the main V_ult,c equation above.
			formulasBlock.AddNewExplanation("\\psi_{re,V} =", ToStr(ctx.PsiRev, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.psiRev_SNIP);

			formulasBlock.AddNewExplanation("\\gamma_{bt} =", ToStr(ctx.GammaBt_SNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaBt_SNIP);
			formulasBlock.AddNewExplanation("\\gamma_{Vc} =", ToStr(ctx.GammaVc_SNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaVc_SNIP);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Pry-out resistance is k·N_ult,c/gamma_V,cp. It is gated on the tension cone check type
		/// because the N_ult,c it scales is the tension cone resistance, printed from NrkcDefault.
		/// </summary>
		public override string GetConcretePryoutResistanceFormula()
        {
            if (!AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(ctx.ConeBreakoutCheckType))
            {
                // N/A - skip
                return string.Empty;
            }

			// The unity check is compared with 1: at or below 1 the relation is ">=" (resistance
			// covers the load), above 1 it is "<".
			string sign = ctx.UnityCheckPryOutfailureResistanceRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(Explanations.PryoutRes, CodeReferences.SNIP.Anchor_Pryout);
            formulasBlock.NewPlainHtml(Explanations.PryoutGroupCheck, true);
            // The compared load is ShearBreakOutForce, shown as the group shear V_na,g.
            formulasBlock.NewEquation("V_{ult,cp} = k \\cdot \\dfrac{N_{ult,c}}{\\gamma_{V,cp}} =", ToStr(ctx.ConcretePryOutfailureResistance), ForceUnitStr,
                sign, "V_{na,g} =", ToStr(ctx.ShearBreakOutForce), ForceUnitStr);
            formulasBlock.NewPlainHtml(Explanations.Where);
            formulasBlock.AddNewExplanation("V_{na,g} =", ToStr(ctx.ShearBreakOutForce), ForceUnitStr, Explanations.Vg);
            formulasBlock.AddNewExplanation("k =", ToStr(ctx.CoeffPryOutK_SNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.coeffKPryOut_SNIP);
            formulasBlock.AddNewExplanation("N_{ult,c} =", ToStr(ctx.NrkcDefault), ForceUnitStr, Explanations.NncDefault_SNIP);
            formulasBlock.AddNewExplanation("\\gamma_{V,cp}=", ToStr(ctx.GammaVcpSNIP, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaVcp_SNIP);

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Renders the combined tension-shear interaction beta_N^1.5 + beta_V^1.5 against 1.0,
        /// where each beta is the largest utilisation over the steel, pull-out or pry-out, and cone
        /// resistances.
        /// </summary>
        public override string GetTensionShearInteractionFormula()
        {
			// Interaction blocks compare a sum with 1, so the relation flips to "<=" / ">". For
			// example, 0.9 prints "<=" and 1.1 prints ">".
			string sign = ctx.InteractionTensionShear <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(Explanations.InteractionTensShear, CodeReferences.SNIP.Anchor_InteractionConcrete);
            formulasBlock.NewEquation("\\beta_N^{" + ToStr(1.5, true) + "} + \\beta_V^{" + ToStr(1.5, true) + "} =", ToStr(ctx.InteractionTensionShear, GALVENO.Unit.Convertors.PureNumeric), null, sign, null, ToStr(1.0, true), null);
			formulasBlock.NewPlainHtml(Explanations.Where);
            // Passing null for the value and unit lists beta_N only as a definition, without a
            // number.
            formulasBlock.AddNewExplanation("\\beta_N = max \\big( \\frac{N_{an}}{N_{ult,s}}; \\frac{N_{an}}{N_{ult,p}}; \\frac{N_{an}}{N_{ult,c}} \\big)", null, null, Explanations.betaN_SNIP);
            formulasBlock.AddNewExplanation("\\beta_V = max \\big( \\frac{V_{an}}{V_{ult,s}}; \\frac{V_{an}}{V_{ult,cp}}; \\frac{V_{an}}{V_{ult,c}} \\big)", null, null, Explanations.betaV_SNIP);

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// A stand-off anchor's axial tension is reported with the same steel tension block as a
        /// regular anchor.
        /// </summary>
        public override string GetStandOffAnchorAxialTensileCapacityFormula()
        {
            return GetAnchorSteelTensionResistanceFormula();
        }

        /// <summary>
        /// Axial compression also reuses the steel tension block, so the header and values shown
        /// are those of the tension resistance.
        /// </summary>
        public override string GetStandOffAnchorAxialCompressionCapacityFormula()
        {
            return GetAnchorSteelTensionResistanceFormula();
        }

		/// <summary>
		/// Stand-off shear always uses the plain shear formula, whatever the base plate contact
		/// type; the lever-arm model is never chosen here.
		/// </summary>
		public override string GetStandOffAnchorShearCapacityFormula()
		{
			return GetAnchorSteelShearResistanceFormulaDefault();
		}

		/// <summary>
		/// Steel bending resistance of a stand-off anchor: M_ult,s = W_n·R_ba·gamma_c, compared
		/// with BoltMomentForce. W_n is derived from the stress diameter d_s.
		/// </summary>
		public override string GetStandOffAnchorBendingCapacityFormula()
		{
			string sign = ctx.UnityCheckBending <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(Explanations.StandoffBendingRes);
			formulasBlock.NewEquation("M_{ult,s} = W_n \\cdot R_{ba} \\cdot \\gamma_c =", ToStr(ctx.MomentResistance, GALVENO.Unit.Convertors.InternalMoment), MomentUnitStr, sign, "M =", ToStr(ctx.BoltMomentForce, GALVENO.Unit.Convertors.InternalMoment), MomentUnitStr);
			formulasBlock.NewPlainHtml(Explanations.Where);

			// W_n = d_s³/6 with d_s = sqrt(4·A_bn/pi). For example, an area of 314 gives d_s ≈ 20,
			// so W_n ≈ 1333 in the matching units. The printed value comes from ctx.Wpl.
			string wpl = FormulasBlock.GetNewFormula("W_n = \\dfrac{d_s^3}{6}", Explanations.Where.ToLower());
			string dsExp = FormulasBlock.GetNewExplanation("d_s = \\sqrt{\\dfrac{4 \\cdot A_{bn}}{\\pi}} =", ToStr(ctx.ds, GALVENO.Unit.Convertors.SectionDiameterInMm), LengthUnitStr, Explanations.ds);

			string wplInfo = Explanations.Wel + FormulasBlock.UlWrapper(wpl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(dsExp)));

			formulasBlock.AddNewExplanation("W_n =", ToStr(ctx.Wpl, GALVENO.Unit.Convertors.SectionModulusInMM3), Length3UnitStr, wplInfo, true);
			// The R_ba derivation repeats the one in the steel tension block: 0.8·R_byn with R_byn
			// nested beneath it.
			string rba = FormulasBlock.GetNewFormula("R_{ba} = " + ToStr(0.8, true) + "\\cdot R_{byn}", Explanations.Where.ToLower());
			string rbyn = FormulasBlock.GetNewExplanation("R_{byn} =", ToStr(ctx.ConnectorFy, GALVENO.Unit.Convertors.YieldStrengthInMpa), StressUnitStr, Explanations.Rbyn_SNIP);

			string rbaInfo = Explanations.Rba_SNIP + FormulasBlock.UlWrapper(rba + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(rbyn)));

			formulasBlock.AddNewExplanation("R_{ba} =", ToStr(ctx.Rba_SNIP, GALVENO.Unit.Convertors.YieldStrengthInMpa), StressUnitStr, rbaInfo, true);
			formulasBlock.AddNewExplanation("\\gamma_c =", ToStr(ctx.PhiBoltTensionShear, GALVENO.Unit.Convertors.PureNumeric), null, Explanations.GammaC_SNIP);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Linear steel interaction for stand-off anchors: N/N_ult,s + M/M_ult,s compared with 1.
		/// Its result field is the same InteractionTensionShearSteel used by the steel
		/// tension-shear block.
		/// </summary>
		public override string GetStandoffSteelLinearInteractionFormula()
		{
			string sign = ctx.InteractionTensionShearSteel <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(Explanations.InteractionOfLoading);
			formulasBlock.NewEquation("\\frac{N}{N_{ult,s}} + \\frac{M}{M_{ult,s}} =", ToStr(ctx.InteractionTensionShearSteel, GALVENO.Unit.Convertors.PureNumeric), null, sign, null, ToStr(1d, true), null);
			formulasBlock.NewPlainHtml(Explanations.Where);

			// The force is printed as an absolute value, so a compressive force such as -12
			// appears as 12 in this explanation.
			formulasBlock.AddNewExplanation("N =", ToStr(Math.Abs(ctx.BoltTensionForce)), ForceUnitStr, Explanations.NUttSteel); 
			formulasBlock.AddNewExplanation("N_{ult,s} =", ToStr(ctx.BoltTensionResistance), ForceUnitStr, Explanations.DesignTensRes);
			formulasBlock.AddNewExplanation("M =", ToStr(ctx.BoltMomentForce, GALVENO.Unit.Convertors.InternalMoment), MomentUnitStr, Explanations.DesignMoment);
			formulasBlock.AddNewExplanation("M_{ult,s} =", ToStr(ctx.MomentResistance, GALVENO.Unit.Convertors.InternalMoment), MomentUnitStr, Explanations.DesignBendRes);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// There is no concrete linear interaction for stand-off anchors under SNIP, so an empty
		/// string is returned.
		/// </summary>
		public override string GetStandoffConcreteLinearInteractionFormula()
		{
			return string.Empty;
		}

		/// <summary>
		/// Steel tension-shear interaction: it has the same layout and beta definitions as
		/// GetTensionShearInteractionFormula, but reads InteractionTensionShearSteel as its result.
		/// </summary>
		public override string GetTensionShearSteelInteractionFormula()
		{
			string sign = ctx.InteractionTensionShearSteel <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(Explanations.InteractionTensShear, CodeReferences.SNIP.Anchor_InteractionConcrete);
			formulasBlock.NewEquation("\\beta_N^{" + ToStr(1.5, true) + "} + \\beta_V^{" + ToStr(1.5, true) + "} =", ToStr(ctx.InteractionTensionShearSteel, GALVENO.Unit.Convertors.PureNumeric), null, sign, null, ToStr(1.0, true), null);
			formulasBlock.NewPlainHtml(Explanations.Where);
			formulasBlock.AddNewExplanation("\\beta_N = max \\big( \\frac{N_{an}}{N_{ult,s}}; \\frac{N_{an}}{N_{ult,p}}; \\frac{N_{an}}{N_{ult,c}} \\big)", null, null, Explanations.betaN_SNIP);
			formulasBlock.AddNewExplanation("\\beta_V = max \\big( \\frac{V_{an}}{V_{ult,s}}; \\frac{V_{an}}{V_{ult,cp}}; \\frac{V_{an}}{V_{ult,c}} \\big)", null, null, Explanations.betaV_SNIP);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		public override string GetTensionShearConcreteInteractionFormula()
		{
			// The relation is chosen from InteractionTensionShearConcrete, and that same value is
			// printed as the result.
			string sign = ctx.InteractionTensionShearConcrete <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(Explanations.InteractionTensShearCrt, CodeReferences.SNIP.Anchor_InteractionConcrete);
			formulasBlock.NewEquation("\\beta_N^{" + ToStr(1.5, true) + "} + \\beta_V^{" + ToStr(1.5, true) + "} =", ToStr(ctx.InteractionTensionShearConcrete, GALVENO.Unit.Convertors.PureNumeric), null, sign, null, ToStr(1.0, true), null);
			formulasBlock.NewPlainHtml(Explanations.Where);
			// The concrete-only betas leave out the steel terms: beta_N uses only the pull-out and
			// cone resistances, and beta_V uses only the pry-out and edge breakout resistances.
			formulasBlock.AddNewExplanation("\\beta_N = max \\big( \\frac{N_{an}}{N_{ult,p}}; \\frac{N_{an}}{N_{ult,c}} \\big)", null, null, Explanations.betaN_SNIP);
			formulasBlock.AddNewExplanation("\\beta_V = max \\big( \\frac{V_{an}}{V_{ult,cp}}; \\frac{V_{an}}{V_{ult,c}} \\big)", null, null, Explanations.betaV_SNIP);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

        /// <summary>
        /// Entry point for one anchor result. It sets ctx and a new texGenerator, so output from a
        /// previous call is not carried over. It returns the generator's HTML after all sections
        /// are added.
        /// </summary>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // The results must be a BoltCheckResData. Any other type makes ctx null, and the next
            // line then throws a NullReferenceException.
            ctx = results as BoltCheckResData;

            texGenerator = new TexGenerator();

            // When anchors cannot be checked, only the SNIP not-checked note is produced, with no
            // formulas, detailing or reinforcement info.
            if (!ctx.CanAnchorsBeChecked)
            {
                texGenerator.AddCalculationDescription(GetFormulasInfoMessage(string.Empty, Explanations.SnipAnchorageNotCheckedNote, null));
                return texGenerator.GetHtmlContent();
            }
            
            // The anchorage type object selected from ctx receives this generator and the shared
            // texGenerator to produce the formula sections, so the overrides above run with ctx
            // already set.
            AnchorageTypeFactory.GetAnchorageType(ctx).GenerateFormulas(this, texGenerator);

			// The detailing message is added only when detailing did not pass and error
			// information exists; a null error info skips it even if detailing failed.
			if (!ctx.Detailing && ctx.DetailingErrorsInfo != null)
			{
                texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, ConnectorType.Anchor, CodeType));
            }

            // The integral normal and shear forces are converted to report units before being
            // given to the supplementary-reinforcement note, whose text is always appended last.
            string normalForce = FormulasGenerator.ResultsConverter(FormulasGenerator.UnitConverterWrapper.ForceConverter, ctx.IntegralNormalForce);
            string shearForce = FormulasGenerator.ResultsConverter(FormulasGenerator.UnitConverterWrapper.ForceConverter, ctx.IntegralShearForce);
            FormulaHelpers.AnchorageSupplementaryReinforementInfo anchorReinf = new FormulaHelpers.AnchorageSupplementaryReinforementInfo(normalForce, shearForce, ForceUnitStr, ctx.ConeBreakoutCheckType, CodeType);
            texGenerator.AddCalculationDescription(anchorReinf.GetInfoFormula());
            return texGenerator.GetHtmlContent();
        }
    }
}
