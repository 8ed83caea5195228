/*
 * Renders the LRFD friction check for base plate shear as one HTML formula block. The block has a
 * header with a code reference, the equation comparing the design resistance φc·Vr with the shear
 * V, and a list explaining φc, μ and C. Values are only formatted from the check data, never
 * computed.
 */
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
	public class BasePlateShearFormulasLRFD : IBasePlateShearFormulasGeneratorAISC
	{
		public BasePlateShearFormulasLRFD()
		{

		}

		#region BasePlateShearFormulas
		public string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
		{
			//create block
			FormulasBlock formulasBlock = new FormulasBlock();
			// A unity check of exactly 1.0 still counts as passing and prints >=; anything above
			// prints <.
			string equationResImpact = ctx.UnityCheck <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// white header
			formulasBlock.NewHeader(Explanations.BaseShearCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BasePlateShearLRFD"));

			//add equations
			formulasBlock.NewEquation("\\phi_c V_r = \\phi_c \\cdot \\mu \\cdot C =",
					S.ToStr(ctx.Vr, ConverterType.ResultForce), S.ForceUnitStr,
					equationResImpact,
					"V =", S.ToStr(ctx.V, ConverterType.ResultForce), S.ForceUnitStr);

			formulasBlock.NewPlainHtml(Explanations.Where, false, equationParts: EquationPart.Continuous);
			// The factor comes from PhiC, where the ASD generator shows OmegaC in the same
			// position.
			formulasBlock.AddNewExplanation("\\phi_c =", S.ToStr(ctx.PhiC, true), null, Explanations.PhiC, false);
			formulasBlock.AddNewExplanation("\\mu =", S.ToStr(ctx.FrictionCoefficient, true), null, Explanations.FrictionCoeff, false);
			formulasBlock.AddNewExplanation("C =", S.ToStr(ctx.Nsd, ConverterType.ResultForce), S.ForceUnitStr, Explanations.CompressiveForce, false);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);

			return formulasBlock.GetFormulasBlock();
		}
		#endregion BasePlateShearFormulas
	}
}
