/*
 * Renders the two LRFD shear lug checks as HTML formula blocks. GetBearingCapacityFormula compares
 * the concrete bearing capacity φ·Pbr with the lug force and explains each symbol, nesting a
 * sub-formula for N_y with its own symbol list. GetShearLugBreakoutCheckFormula compares the
 * concrete breakout resistance φ·Vcb with the same lug force, nesting the formula for Ψα,V. Both
 * only format values already stored in the check data, and each call builds its own block.
 */
using System;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;

using PrideZa.ReportTools;

// ReSharper disable StringLiteralTypo

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
	public class ShearLugFormulasGeneratorLRFD : IShearLugFormulasGeneratorAISC
	{
		public ShearLugFormulasGeneratorLRFD()
		{

		}
		public string GetBearingCapacityFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
		{
			// create block
			FormulasBlock formulasBlock = new FormulasBlock();

			// The relation depends on UnityCheckBearingCapacity alone; the breakout result does
			// not affect this block.
			string equationResImpact = ctx.UnityCheckBearingCapacity <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// white header
			formulasBlock.NewHeader(Explanations.BearCapacityCheck, AiscSubcodeFormulasFactory.GetCodeRefString("ShearLugLRFD"));

			// The constant 1.3 is passed through S.ToStr so it is printed in the report's number
			// format; the right-hand side shows ShearLugForce labelled V.
			formulasBlock.NewEquation("\\phi_c P_{br} = \\phi \\cdot " + S.ToStr(1.3, true) + " \\cdot f_c' \\cdot A_1 + \\phi \\cdot K_c \\cdot (N_y - P_a) =",
					S.ToStr(ctx.Pbr, ConverterType.ResultForce), S.ForceUnitStr, equationResImpact, "V =", S.ToStr(ctx.ShearLugForce, ConverterType.ResultForce), S.ForceUnitStr);
			formulasBlock.NewPlainHtml(Explanations.Where, false, equationParts: EquationPart.Continuous); //where

			formulasBlock.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBr, true), null, Explanations.phiBr, false);
			formulasBlock.AddNewExplanation("f_c' =", S.ToStr(ctx.Fc, ConverterType.ResultStress), S.StressUnitStr, Explanations.fc, false);
			formulasBlock.AddNewExplanation("A_1 =", S.ToStr(ctx.ShearLugProjectionArea, ConverterType.ResultArea), S.AreaUnitStr, Explanations.A1Bearing, false);
			formulasBlock.AddNewExplanation("K_c =", S.ToStr(ctx.Kc, ConverterType.Other), null, Explanations.confinementCoeff, false);

			// N_y is explained by a nested list: the formula line, then n, A_se and F_y, wrapped
			// as ul > li > ul and appended to the Ny explanation text.
			string latexCode = FormulasBlock.GetNewFormula("N_y = n \\cdot A_{se} \\cdot F_y", Explanations.Where.ToLower());
			// n is the count of tensioned anchors, formatted as a plain number without unit.
			string formulasTextN = FormulasBlock.GetNewExplanation("n =", S.ToStr(ctx.NumOfTensionedAnchors, true),
					null, Explanations.numOfTensAnc);
			string formulasTextAse = FormulasBlock.GetNewExplanation("A_{se} =", S.ToStr(ctx.ConnectorTensileArea, ConverterType.ResultArea), S.AreaUnitStr,
				Explanations.Ase);
			string formulasTextFy = FormulasBlock.GetNewExplanation("F_y = ", S.ToStr(ctx.ConnectorFy, ConverterType.ResultStress), S.StressUnitStr,
				Explanations.Fy);

			string finalFormulaReference = Explanations.Ny + FormulasBlock.UlWrapper(
				latexCode + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(formulasTextN + formulasTextAse + formulasTextFy)));

			formulasBlock.AddNewExplanation("N_y = ", S.ToStr(ctx.Ny, ConverterType.ResultForce), S.ForceUnitStr, finalFormulaReference);

			formulasBlock.AddNewExplanation("P_a =", S.ToStr(ctx.Pa, ConverterType.ResultForce), S.ForceUnitStr, Explanations.Pa, false);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);

			return formulasBlock.GetFormulasBlock();
		}

		public string GetShearLugBreakoutCheckFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
		{
			// create block
			FormulasBlock formulasBlock = new FormulasBlock();

			// Pass or fail here follows UnityCheckConeBreakoutResistance, e.g. 0.6 prints >= and
			// 1.4 prints <.
			string equationResImpact = ctx.UnityCheckConeBreakoutResistance <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// white header
			formulasBlock.NewHeader(Explanations.CrtBreakoutCheck, "ACI 349 – B11");

			// The coefficient before √f_c' depends on the unit system: 0.33 when metric units are
			// active, 4.0 otherwise.
			var reinforcementFactor = FormulasGenerator.AreUnitsMetric() ? S.ToStr(0.33, true) : S.ToStr(4.0, true);

			formulasBlock.NewEquation("\\phi V_{cb} = \\phi \\cdot \\Psi_{\\alpha,v} \\cdot A_{vc} \\cdot" + reinforcementFactor
				+ "\\cdot \\sqrt{f_c'} =",
					S.ToStr(ctx.Vcb, ConverterType.ResultForce), S.ForceUnitStr, equationResImpact, "V =",
					S.ToStr(ctx.ShearLugForce, ConverterType.ResultForce), S.ForceUnitStr);

			formulasBlock.NewPlainHtml(Explanations.Where, false, equationParts: EquationPart.Continuous); //where

			formulasBlock.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiS, true), null, Explanations.phiS, false);

			// Ψα,V is shown as √(1 / ((cos αV)² + (0.5·sin αV)²)); at αV = 0 this gives 1, at αV =
			// 90° it gives √(1/0.25) = 2.
			string latexCode = FormulasBlock.GetNewFormula(
				"\\Psi_{\\alpha,V} = \\sqrt{\\frac{1}{(\\cos  \\space \\alpha_V)^2 + ("
				+ S.ToStr(0.5, true) + " \\cdot \\sin \\alpha_V)^2}}", Explanations.Where.ToLower());
			string formulasTextAlphaV = FormulasBlock.GetNewExplanation("\\alpha_V=",
				S.ToStr(ctx.alphaV, ConverterType.ResultAngle), S.AngleUnitStr, Explanations.AlphaV_AM);

			string finalFormulaReference = Explanations.psiAlphaVShearLug +
				FormulasBlock.UlWrapper(latexCode + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(formulasTextAlphaV)));

			// The number printed is psiAlphaV from the check data, not evaluated from the formula
			// above.
			formulasBlock.AddNewExplanation("\\Psi_{\\alpha,V} =", S.ToStr(ctx.psiAlphaV, true), null, finalFormulaReference);

			formulasBlock.AddNewExplanation("A_{vc} =", S.ToStr(ctx.AvcConeBreakoutArea, ConverterType.ResultArea), S.AreaUnitStr, Explanations.AvcShearLug, false);

			formulasBlock.AddNewExplanation("f_c' =", S.ToStr(ctx.Fc, ConverterType.ResultStress), S.StressUnitStr, Explanations.fc, false);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);

			return formulasBlock.GetFormulasBlock();
		}
	}
}
