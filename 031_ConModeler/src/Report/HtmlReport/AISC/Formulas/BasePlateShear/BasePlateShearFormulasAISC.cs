/*
 * Produces the HTML formula section of the AISC base plate shear check. GetFormulas stores the
 * result data in ctx, starts a new TexGenerator and adds one of three contents: the friction
 * resistance formula when no shear iron is applied, the shear lug bearing and concrete breakout
 * formulas for the two Design Guide 9 subcodes, or an ASD info note for any other subcode. Formula
 * text comes from subcode-specific generators, which receive ctx and this instance as the
 * formatting utility.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ReportTools;

using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
	public class BasePlateShearFormulasAISC : FormulasGenerator
	{
		public BasePlateShearFormulasAISC() : base()
		{
			basePlateShearFormulasGenerator = AiscSubcodeFormulasFactory.GetFormulasGenerator<IBasePlateShearFormulasGeneratorAISC>();
		}

		private BasePlateShearCheckResData ctx { get; set; }

		private IBasePlateShearFormulasGeneratorAISC basePlateShearFormulasGenerator { get; set; }

		#region BasePlateShearFormulas
		private string GetBasePlateShearResistanceFormula()
		{
			return basePlateShearFormulasGenerator.GetBasePlateShearResistanceFormula(ctx, this);
		}
		#endregion BasePlateShearFormulas

		public override string GetFormulas(IBaseCheckResData results)
		{
			// results must be a BasePlateShearCheckResData; any other type leaves ctx null before
			// it is read on the next lines.
			ctx = results as BasePlateShearCheckResData;
			texGenerator = new TexGenerator();

			if (!ctx.ShearIronApplied)
			{
				texGenerator.AddCalculationDescription(GetBasePlateShearResistanceFormula());
			}
			else if (CheckDispatcherExternal.AiscSubcode == AmericanSubcode.AISC_DesignGuide_9 || CheckDispatcherExternal.AiscSubcode == AmericanSubcode.AISC_05_LRFD_DesignGuide_9)
			{
				IShearLugFormulasGeneratorAISC shearLugFormulasGenerator = AiscSubcodeFormulasFactory.GetFormulasGenerator<IShearLugFormulasGeneratorAISC>();

				texGenerator.AddCalculationDescription(shearLugFormulasGenerator.GetBearingCapacityFormula(ctx, this));
				texGenerator.AddCalculationDescription(shearLugFormulasGenerator.GetShearLugBreakoutCheckFormula(ctx, this));
			}
			else
			{
				texGenerator.AddCalculationDescription(GetFormulasInfoMessage(Explanations.AiscAsdDesignNote, Explanations.AiscAsdShearLugInfo));
			}

			return texGenerator.GetHtmlContent();
		}
	}
}
