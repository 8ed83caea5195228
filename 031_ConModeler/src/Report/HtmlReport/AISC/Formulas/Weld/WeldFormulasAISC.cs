using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.AISC.Formulas;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using ConModeler.Report.HtmlReport.Resources.CodeReferences;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Weld
{
	/// <summary>
	/// Describes the formulas generator for weld checks based on generally available values.
	/// </summary>
	public class WeldFormulasAISC : FormulasGenerator
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WeldFormulasAISC"/> class.
		/// </summary>
		public WeldFormulasAISC()
		{
			// The generator is resolved once at construction, so later changes to the global
			// subcode do not affect this instance.
			weldFormulasGenerator = AiscSubcodeFormulasFactory.GetFormulasGenerator<IWeldFormulasGeneratorAISC>();
		}

		private WeldCheckResData ctx { get; set; }

		private IWeldFormulasGeneratorAISC weldFormulasGenerator { get; set; }

		private string GetWeldResistanceFormula()
		{
			return weldFormulasGenerator.GetWeldResistanceFormula(ctx, this);
		}

		private string GetBaseMetalResistanceFormula()
		{
			return weldFormulasGenerator.GetBaseMetalResistanceFormula(ctx, this);
		}

		/// <summary>
		/// Generates a textual description of a weld formulas based on given data.
		/// </summary>
		/// <param name="results">Checks of Welds.</param>
		/// <returns>String with HTML3.2 text of Weld formulas.</returns>
		public override string GetFormulas(IBaseCheckResData results)
		{
			// results must be WeldCheckResData; any other type leaves ctx null and the IsButtWeld
			// access throws.
			ctx = results as WeldCheckResData;
			texGenerator = new TexGenerator();

			// Butt welds get only the general info block and return early, with no resistance,
			// base metal or detailing text.
			if (ctx.IsButtWeld)
			{
				texGenerator.AddCalculationDescription(CommonFormulas.GetButtWeldFormulaInfo());
				return texGenerator.GetHtmlContent();
			}
			
			texGenerator.AddCalculationDescription(GetWeldResistanceFormula());

			// The base metal formula is added only when the check result has BaseMetalCapacity
			// enabled.
			if(ctx.BaseMetalCapacity)
			{
				texGenerator.AddCalculationDescription(GetBaseMetalResistanceFormula());
			}
			
			// The detailing message is added only when detailing failed and error info exists.
			if (!ctx.Detailing && ctx.DetailingErrorsInfo != null)
			{
				texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, ConnectorType.Weld, CodeType));
			}

			return texGenerator.GetHtmlContent();
		}
	}
}
