using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using SyneLin.Connections.Data;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock
{
	/// <summary>
	/// Writes the LRFD concrete bearing check under a base plate (AISC 360 J8): the design bearing
	/// stress phi_c f_p, the smaller of 0.85 f'_c sqrt(A_2/A_1) and 1.7 f'_c, against the average
	/// contact stress. Every value shown is read from the result.
	/// </summary>
	public class CrtBlockFormulasLRFD : ICrtBlockFormulasGeneratorAISC
	{
		public string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx, IFormulaStringUtil S)
		{
			FormulasBlock fb = new FormulasBlock();
			// A unity check of exactly 1 still prints ">=".
			string sign = ctx.UnityCheckStress <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			fb.NewHeader(Explanations.ConcreteBlockBearingRes, AiscSubcodeFormulasFactory.GetCodeRefString("CrtBlockLRFD"));
			fb.NewEquation("\\phi_c f_p = \\phi_c \\cdot \\min\\left(f_{p1}, f_{p2}\\right) =", S.ToStr(ctx.CrtBearingStrength, ConverterType.ResultStress), S.StressUnitStr,
				sign, "\\sigma =", S.ToStr(ctx.AverageStress, ConverterType.ResultStress), S.StressUnitStr);

			fb.NewPlainHtml(Explanations.Where, false, equationParts: EquationPart.Continuous);
			fb.AddNewExplanation("f_{p1} = " + S.ToStr(0.85, true) + " \\cdot f'_c \\cdot \\sqrt{\\frac{A_2}{A_1}} =", S.ToStr(ctx.FckExt1, ConverterType.ResultStress), S.StressUnitStr, Explanations.ConcreteBlockBearingRes, false);
			fb.AddNewExplanation("f_{p2} = " + S.ToStr(1.7, true) + " \\cdot f'_c =", S.ToStr(ctx.FckExt2, ConverterType.ResultStress), S.StressUnitStr, Explanations.ConcreteBlockBearingRes, false);
			fb.AddNewExplanation("f'_c =", S.ToStr(ctx.Fck, ConverterType.ResultStress), S.StressUnitStr, Explanations.fc, false);
			fb.AddNewExplanation("A_1 =", S.ToStr(ctx.Aeff, ConverterType.ResultArea), S.AreaUnitStr, Explanations.A1Bearing, false);
			fb.AddNewExplanation("A_2 =", S.ToStr(ctx.Aeff2, ConverterType.ResultArea), S.AreaUnitStr, Explanations.A2Bearing, false);
			fb.AddNewExplanation("\\phi_c =", S.ToStr(ctx.PhiCrt, ConverterType.Other), null, Explanations.PhiC, false);

			fb.GetExplanations();
			fb.NewBlankLine(1);

			return fb.GetFormulasBlock();
		}
	}
}
