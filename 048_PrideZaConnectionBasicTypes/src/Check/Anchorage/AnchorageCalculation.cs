using System.Collections.Generic;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ReportTools;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// The innermost link of an anchor's chain of checks: it holds the result that the links fill
	/// and shows its name and load case; the checks themselves are the decorators'.
	/// </summary>
	public class AnchorageCalculation : IAnchorageCalculation
	{
		public AnchorageCalculation(IAnchorCheckResData ctx)
		{
			CalculationContext = ctx;
		}

		public IAnchorCheckResData CalculationContext { get; set; }

		public void ExecuteResistanceChecks(IAnchorCalculator calculator)
		{
		}

		public void GenerateFormulas(AnchorageFormulasGenerator formulasGenerator, TexGenerator texGenerator)
		{
		}

		public IList<string> GetViewProperties()
		{
			return new List<string>
			{
				AnchorageCalculationDecorator.GetPropertyName(() => CalculationContext.Name),
				AnchorageCalculationDecorator.GetPropertyName(() => CalculationContext.LoadCase),
			};
		}
	}
}
