/*
 * Produces the HTML calculation text for a SNIP fillet weld check. GetFormulas stores the result
 * in ctx and starts a fresh TexGenerator. It then appends the weld-metal block and the base-metal
 * block, and finally any detailing message. Butt welds get only a generic description. Both block
 * builders read ctx, so they work only after GetFormulas has set it.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using ConModeler.Report.HtmlReport.Common;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using CodeReferences = ConModeler.Report.HtmlReport.Resources.CodeReferences;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ReportTools;
using System;
using System.Linq;

namespace ConModeler.Report.HtmlReport.SNIP
{
	public class WeldFormulasSNIP : FormulasGenerator
	{
		#region constructors and methods
		public WeldFormulasSNIP() : base()
		{
		}

		/// <summary>
		/// Result being reported. It is set on every GetFormulas call and read by both private
		/// block builders.
		/// </summary>
		private WeldCheckResData ctx { get; set; }

		/// <summary>
		/// Shows the weld-metal check as N / (βf·kf·lwe·Rwf·γc) compared with 1, then explains each
		/// symbol. The numbers shown are read from ctx and are not computed here.
		/// </summary>
		private string GetWeldResistanceFormula()
		{
			// The relation follows the utilization: 0.85 renders as "0.85 <= 1", and 1.2 renders
			// as "1.2 > 1".
			string rel = ctx.UnityCheckWeld <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			var formulaWeld = new FormulasBlock();
			formulaWeld.NewHeader(Explanations.WeldCheck, CodeReferences.SNIP.WeldRes);

			formulaWeld.NewEquation("\\frac{N}{\\beta_f  \\space \\cdot  \\space k_f  \\space \\cdot l_{we}  \\space \\cdot R_{wf}  \\space \\cdot \\space \\gamma_c} =", ToStr(ctx.UnityCheckWeld, ConverterType.Efficiency), null, rel, null, ToStr(1), null);

			formulaWeld.NewPlainHtml(Resources.Explanations.Where);
			formulaWeld.AddNewExplanation("N =", ToStr(ctx.Fn, ConverterType.Force), ForceUnitStr, Explanations.Nweld_SNIP);
			formulaWeld.AddNewExplanation("\\beta_f =", ToStr(ctx.BetaF_SNIP, ConverterType.Efficiency), null, Explanations.BetaF_SNIP);
			formulaWeld.AddNewExplanation("k_f =", ToStr(ctx.LegSize, ConverterType.Length), LengthUnitStr, Explanations.weldLegSize);

			// Nested explanation of the effective length, with lwe = lw/l·le and lw = l − 10 mm.
			// For example, l = 110 and le = 110 give lw = 100 and lwe = 100.
			string weldLweStr = FormulasBlock.GetNewFormula("l_{we} = \\frac{l_w}{l} \\cdot l_e", Resources.Explanations.Where.ToLower());
			string lwCalcStr = FormulasBlock.GetNewExplanation("l_w = l - 10 \\text{ mm} =", ToStr(ctx.LengthReduced, ConverterType.Length), LengthUnitStr, Explanations.WeldLw_SNIP);

			string lCalcStr = FormulasBlock.GetNewExplanation("l =", ToStr(ctx.Length, ConverterType.Length), LengthUnitStr, Explanations.WeldL_SNIP);
			string leCalcStr = FormulasBlock.GetNewExplanation("l_e =", ToStr(ctx.LengthElem, ConverterType.Length), LengthUnitStr, Explanations.WeldLe_SNIP);
			var detail = Explanations.WeldLwe_SNIP + FormulasBlock.UlWrapper(weldLweStr + FormulasBlock.LiWrapper(
				FormulasBlock.UlWrapper(lwCalcStr + lCalcStr + leCalcStr)));
			formulaWeld.AddNewExplanation("l_{we} =", ToStr(ctx.LengthElemReduced, ConverterType.Length), LengthUnitStr, detail, true);

			// The 0.55 factor is only written into the text. The value shown next comes from
			// ctx.Rwf_SNIP, so nothing here ties the two together.
			string RwfCalcStr = FormulasBlock.GetNewFormula(@"R_{wf} =" + ToStr(0.55) + @" \cdot \frac{R_{wun}}{\gamma_{wm}}", Resources.Explanations.Where.ToLower());
			string RwunCalcStr = FormulasBlock.GetNewExplanation("R_{wun} =", ToStr(ctx.Fuw, ConverterType.Stress), StressUnitStr, Explanations.Rwun_SNIP);
			string gammaWCalcStr = FormulasBlock.GetNewExplanation(@"\gamma_{wm} =", ToStr(ctx.GammaWm_SNIP, ConverterType.Efficiency), null, Explanations.GammaWm_SNIP);
			var detail1 = Explanations.Rwf_SNIP + FormulasBlock.UlWrapper(RwfCalcStr + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(RwunCalcStr + gammaWCalcStr)));
			formulaWeld.AddNewExplanation("R_{wf} =", ToStr(ctx.Rwf_SNIP, ConverterType.Stress), StressUnitStr, detail1, true);
			formulaWeld.AddNewExplanation(@"\gamma_c =", ToStr(ctx.GammaC, ConverterType.Efficiency), null, Explanations.GammaC);

			// Only the weld-metal block lists the stresses; the base-metal block omits them.
			FormulaHelper.AddStresses(formulaWeld, ctx, this);

			// Explanations are collected before the finished block is read.
			formulaWeld.GetExplanations();
			return formulaWeld.GetFormulasBlock();
		}

		/// <summary>
		/// Same layout as the weld-metal block, using βz and Rwz = 0.45·Run in place of βf and Rwf.
		/// </summary>
		private string GetBaseMetalResistanceFormula()
		{
			string rel = ctx.UnityCheckBaseMetal <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			var formulaWeld = new FormulasBlock();
			formulaWeld.NewHeader(Explanations.BaseMetalCheck, CodeReferences.SNIP.WeldBaseMetal);

			formulaWeld.NewEquation("\\frac{N}{\\beta_z \\space \\cdot \\space k_f \\cdot \\space l_{we} \\cdot \\space R_{wz} \\cdot \\space \\gamma_c} =", ToStr(ctx.UnityCheckBaseMetal, ConverterType.Efficiency), null, rel, null, ToStr(1), null);

			formulaWeld.NewPlainHtml(Resources.Explanations.Where);
			formulaWeld.AddNewExplanation("N =", ToStr(ctx.Fn, ConverterType.Force), ForceUnitStr, Explanations.Nweld_SNIP);
			formulaWeld.AddNewExplanation("\\beta_z =", ToStr(ctx.BetaZ_SNIP, ConverterType.Efficiency), null, Explanations.BetaZ_SNIP);
			formulaWeld.AddNewExplanation("k_f =", ToStr(ctx.LegSize, ConverterType.Length), LengthUnitStr, Explanations.weldLegSize);

			string weldLweStr = FormulasBlock.GetNewFormula("l_{we} = \\frac{l_w}{l} \\cdot l_e", Resources.Explanations.Where.ToLower());
			string lwCalcStr = FormulasBlock.GetNewExplanation("l_w = l - 10 \\text{ mm} =", ToStr(ctx.LengthReduced, ConverterType.Length), LengthUnitStr, Explanations.WeldLw_SNIP);
			string lCalcStr = FormulasBlock.GetNewExplanation("l =", ToStr(ctx.Length, ConverterType.Length), LengthUnitStr, Explanations.WeldL_SNIP);
			string leCalcStr = FormulasBlock.GetNewExplanation("l_e =", ToStr(ctx.LengthElem, ConverterType.Length), LengthUnitStr, Explanations.WeldLe_SNIP);
			var detail = Explanations.WeldLwe_SNIP + FormulasBlock.UlWrapper(weldLweStr + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(lwCalcStr + lCalcStr + leCalcStr)));
			formulaWeld.AddNewExplanation("l_{we} =", ToStr(ctx.LengthElemReduced, ConverterType.Length), LengthUnitStr, detail, true);

			string RwzCalcStr = FormulasBlock.GetNewFormula(@"R_{wz} =" + ToStr(0.45) + @" \cdot R_{un}", Resources.Explanations.Where.ToLower());
			string RunCalcStr = FormulasBlock.GetNewExplanation("R_{un} =", ToStr(ctx.FuBaseMetal, ConverterType.Stress), StressUnitStr, Explanations.Run_SNIP);
			var detail1 = Explanations.Rwz_SNIP + FormulasBlock.UlWrapper(RwzCalcStr + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(RunCalcStr)));
			formulaWeld.AddNewExplanation("R_{wz} =", ToStr(ctx.Rwz_SNIP, ConverterType.Stress), StressUnitStr, detail1, true);
			formulaWeld.AddNewExplanation(@"\gamma_c =", ToStr(ctx.GammaC, ConverterType.Efficiency), null, Explanations.GammaC);

			formulaWeld.GetExplanations();
			return formulaWeld.GetFormulasBlock();
		}


		public override string GetFormulas(PrideZa.ConnectionBasicTypes.IBaseCheckResData results)
		{
			// The 'as' cast gives null when results is not a WeldCheckResData, and the IsButtWeld
			// access below then throws.
			ctx = results as WeldCheckResData;
			// A new generator on every call keeps output from earlier results out of this one.
			texGenerator = new TexGenerator();

			// Butt welds return only the common butt-weld description, and the fillet-weld
			// formulas are skipped.
			if (ctx.IsButtWeld)
			{
				texGenerator.AddCalculationDescription(CommonFormulas.GetButtWeldFormulaInfo());
				return texGenerator.GetHtmlContent();
			}

			texGenerator.AddCalculationDescription(GetWeldResistanceFormula());
			texGenerator.AddCalculationDescription(GetBaseMetalResistanceFormula());

			// The detailing message is added only when detailing failed and error information
			// exists.
			if (!ctx.Detailing && ctx.DetailingErrorsInfo != null)
			{
				texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, ConnectorType.Weld, CodeType));
			}
			return texGenerator.GetHtmlContent();
		}
		#endregion
	}
}
