/*
 * Builds HTML report blocks for the checks on a stand-off anchor (tension, compression, shear,
 * bending, and steel and concrete interaction) from the values already stored in a
 * BoltCheckResData. Every public method follows the same sequence on a fresh FormulasBlock: a
 * header with a code reference key, an equation line with the computed value and a relation sign,
 * a "Where" header, the explanation rows, then GetExplanations, a blank line and GetFormulasBlock
 * to return the finished string. The methods do no structural arithmetic of their own: each
 * displayed number is read from ctx and formatted through S, so the report only mirrors results
 * computed elsewhere.
 */
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using System;
using System.Linq;
using ConModeler.Report.HtmlReport.Resources;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport.AISC.Formulas.Anchors;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Anchors
{
	public class StandOffAnchorFormulasLRFD : IStandOffAnchorFormulasGeneratorAISC
	{

		public StandOffAnchorFormulasLRFD()
			: base()
		{
		}

		/// <summary>
		/// The relation sign is picked by comparing resistance with force directly, not through a
		/// unity check. The resistance is written on the left, so "&gt;=" marks a passing check and
		/// "&lt;" a failing one.
		/// </summary>
		public string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			FormulasBlock fb = new FormulasBlock();

			// A tie counts as passing: resistance 50 and force 50 gives ">=".
			string operatorString = ctx.BoltTensionResistance >= ctx.BoltTensionForce ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			fb.NewHeader(Explanations.StandoffTensileRes, AiscSubcodeFormulasFactory.GetCodeRefString("StandOffTensionLRFD"));
			fb.NewEquation(@"\phi_t P_n = \phi_t \cdot A_s \cdot F_y =", S.ToStr(ctx.BoltTensionResistance, ConverterType.Force), S.ForceUnitStr, operatorString,
				@"F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
			fb.NewPlainHtml(Explanations.Where, false, EquationPart.Header, "span");
			fb.AddNewExplanation(@"\phi_t =", S.ToStr(ctx.PhiLRFD, ConverterType.NotRound), null, Explanations.phi);
			fb.AddNewExplanation(@"A_s =", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area), S.AreaUnitStr, Explanations.As);
			fb.AddNewExplanation(@"F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), S.StressUnitStr, Explanations.Fy);
			fb.GetExplanations();
			fb.NewBlankLine();
			return fb.GetFormulasBlock();
		}

		public string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			FormulasBlock fb = new FormulasBlock();
			// A unity check of exactly 1 still shows ">=", because resistance sits on the left of
			// the relation.
			string operatorString = ctx.UnityCheckCompression <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			fb.NewHeader(Explanations.StandoffCompressiveRes, AiscSubcodeFormulasFactory.GetCodeRefString("StandOffCompressionLRFD"));
			fb.NewEquation(@"\phi_c P_n = \phi_c \cdot F_{cr} \cdot A_s = ", S.ToStr(ctx.CompressionResistance, ConverterType.Force), S.ForceUnitStr,
				operatorString, "F_t =", S.ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), S.ForceUnitStr);
			fb.NewPlainHtml(Explanations.Where, false, EquationPart.Header, "span");
			fb.AddNewExplanation(@"\phi =", S.ToStr(ctx.PhiLRFD, ConverterType.NotRound), null, Explanations.phi);
			// Only the label text depends on this flag. The same ctx.Fcr value is printed on
			// either branch, so the flag must match the equation that produced Fcr.
			if (ctx.FcrStandOffFstEq)
			{
				fb.AddNewExplanation(@"F_{cr} = " + S.ToStr(0.658, true) + @" ^{\frac{F_y}{F_e}} \cdot F_y =", S.ToStr(ctx.Fcr, ConverterType.Stress), S.StressUnitStr, Explanations.Fcr);
			}
			else
			{
				fb.AddNewExplanation(@"F_{cr} = " + S.ToStr(0.877, true) + @" \cdot F_e =", S.ToStr(ctx.Fcr, ConverterType.Stress), S.StressUnitStr, Explanations.Fcr);
			}
			fb.AddNewExplanation(@"F_e = \frac{\pi^2 \cdot E}{\left(\frac{2 \cdot l}{r}\right)^2} =", S.ToStr(ctx.Fe, ConverterType.Stress), S.StressUnitStr, Explanations.Fe);
			fb.AddNewExplanation(@"L_c = 2 \cdot l = ", S.ToStr(ctx.LcStandOff, ConverterType.Length), S.LengthUnitStr, Explanations.Lc);
			fb.AddNewExplanation(@"l =", S.ToStr(ctx.le, ConverterType.Length), S.LengthUnitStr, Explanations.Lgap);
			fb.AddNewExplanation(@"r = \sqrt{\frac{I}{A_s}} =", S.ToStr(ctx.r, ConverterType.Length), S.LengthUnitStr, Explanations.rGyration);
			fb.AddNewExplanation(@"I = \frac{\pi \space \cdot \space {d_s}^4}{64} =", S.ToStr(ctx.Is, ConverterType.MomentOfInertia), S.Length4UnitStr, Explanations.I);
			fb.AddNewExplanation(@"A_s = ", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area), S.AreaUnitStr, Explanations.As);
			fb.GetExplanations();
			fb.NewBlankLine();
			return fb.GetFormulasBlock();
		}

		public string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			FormulasBlock fb = new FormulasBlock();
			string operatorString = ctx.UnityCheckShearRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			fb.NewHeader(Explanations.StandoffShearRes, AiscSubcodeFormulasFactory.GetCodeRefString("StandOffShearLRFD"));
			// The 0.6 factor is only printed in the equation text. The value shown is
			// ctx.BoltShearResistanceAnchor as stored.
			fb.NewEquation(@"\phi_v V_n = \phi_v \cdot" + S.ToStr(0.6, true) + @"\cdot A_v \cdot F_y =", S.ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), S.ForceUnitStr,
				operatorString, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
			fb.NewPlainHtml(Explanations.Where, false, EquationPart.Header, "span");

			fb.AddNewExplanation(@"\phi_v =", S.ToStr(ctx.PhiLRFD, ConverterType.NotRound), null, Explanations.phi);

			// A_v gets a nested explanation: its formula and the A_s row are wrapped into an inner
			// list and appended to the Av description. The outer row is then added with
			// ignoreLiTag, matching the list markup built here.
			string explainSAn = FormulasBlock.GetNewFormula(@"A_v =" + S.ToStr(0.844, false) + @"\cdot A_s", Explanations.Where.ToLower());
			string eAs = FormulasBlock.GetNewExplanation(@"A_s =", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area), S.AreaUnitStr, Explanations.As, ignoreLiTag: true);
			string AvExpl = Explanations.Av + FormulasBlock.UlWrapper(explainSAn + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(eAs)));
			fb.AddNewExplanation(@"A_v =", S.ToStr(ctx.Av, ConverterType.Area), S.AreaUnitStr, AvExpl, ignoreLiTag: true);
			fb.AddNewExplanation(@"F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), S.StressUnitStr, Explanations.Fy);
			fb.GetExplanations();
			fb.NewBlankLine();
			return fb.GetFormulasBlock();
		}

		public string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			FormulasBlock fb = new FormulasBlock();
			string operatorString = ctx.UnityCheckBending <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			fb.NewHeader(Explanations.StandoffBendingRes, AiscSubcodeFormulasFactory.GetCodeRefString("StandOffBendingLRFD"));
			// The first equation states the general limit without values (null value and unit).
			// The next equation repeats it with the stored moment resistance and the demand.
			fb.NewEquation(@"\phi_b M_n = \phi_b \cdot Z \cdot F_y", null, null, FormulasBlock.GetHTMLRel("<="), @"\phi_b \cdot " + S.ToStr(1.6, true) + @" \cdot S_x \cdot F_y");
			// The flag only chooses which formula text labels ctx.MomentResistance, the plastic
			// form or the capped 1.6·Sx form. The number printed is the same either way.
			if (!ctx.BendingResistanceLimitReached)
			{
				fb.NewEquation(@"\phi_b M_n = \phi_b \cdot Z \cdot F_y = ", S.ToStr(ctx.MomentResistance, ConverterType.Moment), S.MomentUnitStr, operatorString,
					"M_f =", S.ToStr(ctx.BoltMomentForce, ConverterType.Moment), S.MomentUnitStr);
			}
			else
			{
				fb.NewEquation(@"\phi_b M_n = \phi_b \cdot " + S.ToStr(1.6, true) + @" \cdot S_x \cdot F_y = ", S.ToStr(ctx.MomentResistance, ConverterType.Moment), S.MomentUnitStr, operatorString,
				"M_f =", S.ToStr(ctx.BoltMomentForce, ConverterType.Moment), S.MomentUnitStr);
			}
			fb.NewPlainHtml(Explanations.Where, false, EquationPart.Header, "span");

			fb.AddNewExplanation(@"\phi_b =", S.ToStr(ctx.PhiLRFD, ConverterType.NotRound), null, Explanations.phi);

			// Z is explained in a nested list with the diameter d_s, built the same way as the A_v
			// explanation in the shear block.
			string explainZ = FormulasBlock.GetNewFormula(@"Z = \frac{d_s^3}{6}", Explanations.Where.ToLower());
			string ds = FormulasBlock.GetNewExplanation(@"d_s =", S.ToStr(ctx.ConnectorDiameter, ConverterType.Length), S.LengthUnitStr, Explanations.dAnc, ignoreLiTag: true);
			string ZExpl = Explanations.Z + FormulasBlock.UlWrapper(explainZ + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ds)));
			fb.AddNewExplanation(@"Z =", S.ToStr(ctx.PlasticSectionModulus, ConverterType.Volume), S.Length3UnitStr, ZExpl, ignoreLiTag: true);
			fb.AddNewExplanation(@"S_x =", S.ToStr(ctx.ElasticSectionModulus, ConverterType.Volume), S.Length3UnitStr, Explanations.Sx);
			fb.AddNewExplanation(@"F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), S.StressUnitStr, Explanations.Fy);
			fb.GetExplanations();
			fb.NewBlankLine();
			return fb.GetFormulasBlock();
		}

		#region SteelLinearInteractionFormula

		/// <summary>
		/// Here the ratio sits on the left, so "&lt;=" means passing and "&gt;" failing, the
		/// reverse of the capacity blocks.
		/// </summary>
		public string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			FormulasBlock fb = new FormulasBlock();

			string operatorString = ctx.InteractionTensionShearSteel <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			fb.NewHeader(Explanations.StandoffInteraction, AiscSubcodeFormulasFactory.GetCodeRefString("Anchor_InteractionSteelLRFD"));
			// The sign of BoltTensionForce selects both labels and the resistance shown for P_n.
			// For example, BoltTensionForce = -10 gives the compression labels and P_n =
			// CompressionResistance, while zero also takes the compression branch. N itself is
			// printed with its sign.
			string paramName1 = ctx.BoltTensionForce > 0 ? Explanations.Nt : Explanations.NfStandoff;
			string paramName2 = ctx.BoltTensionForce > 0 ? Explanations.Tr : Explanations.compRes;
			fb.NewEquation(@"\frac{N}{P_n} + \frac{M}{M_n} =", S.ToStr(ctx.InteractionTensionShearSteel, ConverterType.NotRound),
				null, operatorString,
				null, S.ToStr(1.0, true), null);
			fb.NewPlainHtml(Explanations.Where, false, EquationPart.Header, "span");
			fb.AddNewExplanation(@"N =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr, paramName1);
			// The same sign test as for the labels, so the label and the value for P_n always
			// agree.
			fb.AddNewExplanation(@"P_n =", S.ToStr(ctx.BoltTensionForce > 0 ? ctx.BoltTensionResistance : ctx.CompressionResistance, ConverterType.Force), S.ForceUnitStr, paramName2);
			fb.AddNewExplanation(@"M =", S.ToStr(ctx.BoltMomentForce, ConverterType.Moment), S.MomentUnitStr, Explanations.Mf);
			fb.AddNewExplanation(@"M_n =", S.ToStr(ctx.MomentResistance, ConverterType.Moment), S.MomentUnitStr, Explanations.Mr);
			fb.GetExplanations();
			fb.NewBlankLine();
			return fb.GetFormulasBlock();
		}
		#endregion

		/// <summary>
		/// The concrete interaction shows only the governing ratio against 1.0. Each contributing
		/// mode is listed as its unity check converted to a percentage by UtilToPerc, not as forces
		/// and resistances.
		/// </summary>
		public string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			FormulasBlock fb = new FormulasBlock();

			string operatorString = ctx.InteractionTensionShearConcrete <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			fb.NewHeader(Explanations.StandoffInteractionConcreteAISC, AiscSubcodeFormulasFactory.GetCodeRefString("Anchor_InteractionConcreteLRFD"));
			fb.NewEquation(@"(\frac{V}{min(\phi V_{cbg}, \phi V_{cp}})^{5/3} + (\frac{F_t}{min(\phi N_{cbg}, \phi N_p, \phi N_{sb}})^{5/3} =", S.ToStr(ctx.InteractionTensionShearConcrete, ConverterType.NotRound),
				null, operatorString,
				null, S.ToStr(1.0, true), null);
			fb.NewPlainHtml(Explanations.Where, false, EquationPart.Header, "span");
			fb.AddNewExplanation(@"\beta_{N,cbg} =", UtilToPerc(ctx.UnityCheckConeTensionRes), "%", Explanations.CrtBreakoutTens);
			fb.AddNewExplanation(@"\beta_{N,pn} =", UtilToPerc(ctx.UnityCheckConcretePullOutRes), "%", Explanations.CrtPullout);
			fb.AddNewExplanation(@"\beta_{N,sb} =", UtilToPerc(ctx.UnityCheckConcreteEdgefailureRes), "%", Explanations.CrtSidefaceBlowout);
			fb.AddNewExplanation(@"\beta_{V,cbg} =", UtilToPerc(ctx.UnityCheckConcreteShearBreakOutRes), "%", Explanations.CrtBreakoutShear);
			fb.AddNewExplanation(@"\beta_{V,cp} =", UtilToPerc(ctx.UnityCheckPryOutfailureResistanceRes), "%", Explanations.CrtPryout);
			fb.GetExplanations();
			fb.NewBlankLine();
			return fb.GetFormulasBlock();
		}

		/// <summary>
		/// Turns a unity ratio into a whole-number percentage string. 0.834 becomes 83.4, rounds to
		/// 83 and returns "83". The absolute value is taken after rounding, so -0.5 gives "50".
		/// Math.Round uses banker's rounding at midpoints, so 0.125 gives 12.5 and rounds to "12".
		/// </summary>
		private string UtilToPerc(double value)
		{
			return Math.Abs(Math.Round(value * 100, 0)).ToString();
		}
	}
}
