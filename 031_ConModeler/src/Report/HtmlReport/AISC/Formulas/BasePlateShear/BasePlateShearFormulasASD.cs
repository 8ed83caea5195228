/*
 * Renders the ASD friction check for base plate shear as one HTML formula block. The block has a
 * header with a code reference, the equation comparing the allowable resistance Vr/Ωc with the
 * shear V, and a list explaining Ωc, μ and C. All values are read from the precomputed check data;
 * nothing is recalculated here.
 */
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
	public class BasePlateShearFormulasASD : IBasePlateShearFormulasGeneratorAISC
	{
		public BasePlateShearFormulasASD()
		{

		}

		#region BasePlateShearFormulas
		public string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
		{
			//create block
			FormulasBlock formulasBlock = new FormulasBlock();
			// At a unity check of 0.85 the block shows resistance >= V; at 1.02 it shows <.
			string equationResImpact = ctx.UnityCheck <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// white header
			formulasBlock.NewHeader(Explanations.BaseShearCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BasePlateShearASD"));

			//add equations
			formulasBlock.NewEquation("\\frac{V_r}{\\Omega_c} = \\frac{\\mu \\cdot C}{\\Omega_c} =",
					S.ToStr(ctx.Vr, ConverterType.ResultForce), S.ForceUnitStr,
					equationResImpact,
					"V =", S.ToStr(ctx.V, ConverterType.ResultForce), S.ForceUnitStr);

			formulasBlock.NewPlainHtml(Explanations.Where, false, equationParts: EquationPart.Continuous);
			formulasBlock.AddNewExplanation("\\Omega_c =", S.ToStr(ctx.OmegaC, true), null, Explanations.OmegaC, false);
			formulasBlock.AddNewExplanation("\\mu =", S.ToStr(ctx.FrictionCoefficient, true), null, Explanations.FrictionCoeff, false);
			// C is printed from Nsd, the compressive force carried by the check data.
			formulasBlock.AddNewExplanation("C =", S.ToStr(ctx.Nsd, ConverterType.ResultForce), S.ForceUnitStr, Explanations.CompressiveForce, false);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);

			return formulasBlock.GetFormulasBlock();
		}
		#endregion BasePlateShearFormulas
	}
}
