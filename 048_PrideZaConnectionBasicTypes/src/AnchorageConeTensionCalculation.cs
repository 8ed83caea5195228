using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Concrete cone failure of the anchors in tension.
	/// </summary>
	public class AnchorageConeTensionCalculation : AnchorageCalculationDecorator
	{
		public AnchorageConeTensionCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.ConeBreakoutTensionCheck()));
			SetFormulas(() => formulasGenerator.GetConeTensionBreakOutResistanceFormula());
			SetViewProperties(
				GetPropertyName(() => ((IAnchorFormulasContext)CalculationContext).Nrkc));
		}
	}
}
