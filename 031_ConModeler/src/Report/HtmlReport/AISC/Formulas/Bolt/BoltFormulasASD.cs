using System;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;

using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Bolt
{
	/// <summary>
	/// Writes the allowable-stress (ASD) bolt check sections. The layout mirrors the LRFD class,
	/// with Omega dividing instead of phi multiplying; every value shown is read from the result.
	/// </summary>
	public class BoltFormulasASD : IBoltFormulasGeneratorAISC
	{
		public BoltFormulasASD()
		{
		}

		public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			//create block
			FormulasBlock formulasBlock = new FormulasBlock();
			// A unity check of exactly 1.0 still counts as passing, so the resistance is shown as
			// ">=" the force; above 1.0 the relation flips to "<".
			string equationResImpact = ctx.UnityCheckTension <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// white header
			formulasBlock.NewHeader(Explanations.TensionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltTensionASD"));
			//add equations
			formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nt} \\cdot A_b}{\\Omega} =",
					S.ToStr(ctx.BoltTensionResistance, ConverterType.ResultForce), S.ForceUnitStr,
					equationResImpact,
					"F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.ResultForce), S.ForceUnitStr);

			// The "where" line must come before the explanations so that the symbol list reads as
			// its continuation.
			formulasBlock.NewPlainHtml(Explanations.Where, false, equationParts: EquationPart.Continuous); //where
			formulasBlock.AddNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.ResultStress), S.StressUnitStr, Explanations.Fnt_AISC, false);
			formulasBlock.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.ResultArea), S.AreaUnitStr, Explanations.AbGross, false);
			formulasBlock.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaTensileShear, ConverterType.Other), null, Explanations.OmegaTS, false);

			// Explanations added above are only emitted into the block here, so this call has to
			// follow every AddNewExplanation and precede GetFormulasBlock.
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);

			return formulasBlock.GetFormulasBlock();
		}

		public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			FormulasBlock formulasBlock = new FormulasBlock();
			// Same rule as tension: a shear unity of 1.0 or less prints ">=".
			string equationResImpact = ctx.UnityCheckShear <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			formulasBlock.NewHeader(Explanations.ShearCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltShearASD"));
			//add equations
			formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nv} \\cdot A_b}{\\Omega} =",
					S.ToStr(ctx.BoltShearResistance, ConverterType.ResultForce), S.ForceUnitStr,
					equationResImpact,
					"V =", S.ToStr(ctx.BoltShearForce, ConverterType.ResultForce), S.ForceUnitStr);

			formulasBlock.NewPlainHtml(Explanations.Where, false, equationParts: EquationPart.Continuous);
			formulasBlock.AddNewExplanation("F_{nv} =", S.ToStr(ctx.Fnv, ConverterType.ResultStress), S.StressUnitStr, Explanations.Fnv, false);
			formulasBlock.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.ResultArea), S.AreaUnitStr, Explanations.AbGross, false);
			// Shear uses the same Omega as tension, OmegaTensileShear.
			formulasBlock.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaTensileShear, ConverterType.Other), null, Explanations.OmegaTS, false);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);

			return formulasBlock.GetFormulasBlock();
		}

		public string GetBoltBearingResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			FormulasBlock formulasBlock = new FormulasBlock();
			// A bearing unity of 1.0 or less prints ">=".
			string equationResImpact = ctx.UnityCheckBearing <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			formulasBlock.NewHeader(Explanations.BearCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltBearASD"));
			//add equations
			formulasBlock.NewEquation("R_n = " + S.ToStr(ctx.TearOutCoeff, ConverterType.Other) + " \\cdot l_c \\cdot t \\cdot F_u ", null, null, FormulasBlock.GetHTMLRel("<="), S.ToStr(ctx.BearingCoeff, ConverterType.Other) + " \\cdot d \\cdot t \\cdot F_u ");
			// Only the factored result is given here; the nominal line above has no value or unit
			// of its own.
			formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = ",
					S.ToStr(ctx.BoltBearingResistance, ConverterType.ResultForce), S.ForceUnitStr,
					equationResImpact,
					"V =", S.ToStr(ctx.BearingForce, ConverterType.ResultForce), S.ForceUnitStr);

			formulasBlock.NewPlainHtml(Explanations.Where, false, equationParts: EquationPart.Continuous);
			formulasBlock.AddNewExplanation("l_c =", S.ToStr(ctx.BearingCriticalDist, ConverterType.DiscreteInput), S.LengthUnitStr, Explanations.TearoutDistAISC, false);
			formulasBlock.AddNewExplanation("t =", S.ToStr(ctx.BearingPlateThickness, ConverterType.DiscreteInput), S.LengthUnitStr, Explanations.TearoutPlateThickness, false);
			formulasBlock.AddNewExplanation("d =", S.ToStr(ctx.ConnectorDiameter, ConverterType.DiscreteInput), S.LengthUnitStr, Explanations.dBolt, false);
			formulasBlock.AddNewExplanation("F_u =", S.ToStr(ctx.BearingPlateFu, ConverterType.ResultStress), S.StressUnitStr, Explanations.Fup_AM, false);
			formulasBlock.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaBearing, ConverterType.Other), null, Explanations.Omega, false);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);

			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Shows the combined tension and shear check, or a status message when the interaction
		/// value is zero.
		/// </summary>
		public string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			FormulasBlock formulasBlock = new FormulasBlock();

			// An interaction within 1e-09 of zero is treated as no interaction; in that case only
			// the outcome message is written.
			if (!GALVENO.Extension.IsZero(ctx.InteractionTensionShear, 1e-09))
			{//has value interaction
				string equationResImpact = ctx.InteractionTensionShear <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

				formulasBlock.NewHeader(Explanations.InterCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltInterTensShearASD"));
				//add equations
				formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F'_{nt} \\cdot A_b}{\\Omega} =",
						S.ToStr(ctx.ResidualTensileResistance, ConverterType.ResultForce), S.ForceUnitStr,
						equationResImpact,
						"F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.ResultForce), S.ForceUnitStr);

				formulasBlock.NewPlainHtml(Explanations.Where, false, equationParts: EquationPart.Continuous); //where
				// The modified tensile stress (ASD form: Omega multiplies f_rv) is capped at F_nt.
				string FntmFormulae = FormulasBlock.GetNewFormula("F'_{nt} = " + S.ToStr(1.3, true) + " \\cdot F_{nt} - \\frac{\\Omega \\cdot f_{rv} \\cdot F_{nt}}{F_{nv}} \\le F_{nt}", Explanations.Where.ToLower());

				string FntmExpl;
				// A tabulated F_nt is shown as a plain value; otherwise it is shown as 0.75 times
				// the bolt ultimate strength.
				if (ctx.IsFntTableValue)
				{
					FntmExpl = FormulasBlock.GetNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.ResultStress), S.StressUnitStr, Explanations.Fnt_AISC);
				}
				else
				{
					FntmExpl = FormulasBlock.GetNewExplanation("F_{nt} = " + S.ToStr(0.75, true) + "\\cdot F_{ub}",
									S.ToStr(ctx.Fnt, ConverterType.ResultStress), S.StressUnitStr, Explanations.FntCustom);
				}
				string FnvExpl;
				if (ctx.IsFnvTableValue)
				{
					FnvExpl = FormulasBlock.GetNewExplanation("F_{nv} =", S.ToStr(ctx.Fnv, ConverterType.ResultStress), S.StressUnitStr, Explanations.Fnv);
				}
				else
				{
					// The shear coefficient depends on whether threads lie in the shear plane:
					// 0.45 F_ub with threads, 0.563 F_ub without.
					if (ctx.ShearPlaneThread)
					{
						FnvExpl = FormulasBlock.GetNewExplanation("F_{nv} = " + S.ToStr(0.45, true) + "\\cdot F_{ub}",
										S.ToStr(ctx.Fnv, ConverterType.ResultStress), S.StressUnitStr, Explanations.FnvCustomThread);
					}
					else
					{
						FnvExpl = FormulasBlock.GetNewExplanation("F_{nv} = " + S.ToStr(0.563, true) + "\\cdot F_{ub}",
										S.ToStr(ctx.Fnv, ConverterType.ResultStress), S.StressUnitStr, Explanations.FnvCustomThread);
					}
				}
				string frvExpl = FormulasBlock.GetNewExplanation("f_{rv} =", S.ToStr(ctx.Frv, ConverterType.ResultStress), S.StressUnitStr, Explanations.frv);
				string omegaExpl = FormulasBlock.GetNewExplanation("\\Omega =", S.ToStr(ctx.OmegaTensileShearCombined, ConverterType.Other), null, Explanations.Omega);
				// This nests the F'_nt formula and its own symbol list inside the F'_nt
				// explanation as nested lists.
				string FntmFinalRef = Explanations.FntMod + FormulasBlock.UlWrapper(FntmFormulae + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(FntmExpl + FnvExpl + frvExpl + omegaExpl)));

				formulasBlock.AddNewExplanation("F'_{nt} =", S.ToStr(ctx.TensileStressInInteraction, ConverterType.ResultStress), S.StressUnitStr, FntmFinalRef);
				formulasBlock.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.ResultArea), S.AreaUnitStr, Explanations.AbGross, false);
			}
			else
			{ //0.0 interaction
				formulasBlock.NewHeader(Explanations.InterCheck, AiscSubcodeFormulasFactory.GetCodeRefString("InterCheck"));

				// Only Fail and NotVerified produce text; any other outcome leaves just the
				// header.
				switch (ctx.InteractionCheckOutcome)
				{
					case CheckOutcome.Fail:
						formulasBlock.NewPlainHtml(Explanations.TensionShearCheckFailed, true, equationParts: EquationPart.Continuous);
						break;
					case CheckOutcome.NotVerified:
						formulasBlock.NewPlainHtml(Explanations.TensionShearNoNeed2Check, true, equationParts: EquationPart.Continuous);
						break;
				}
				formulasBlock.NewBlankLine(1);
			}

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);

			return formulasBlock.GetFormulasBlock();
		}
	}
}
