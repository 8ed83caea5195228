using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Concrete pry-out failure in shear.
	/// </summary>
	public class AnchoragePryOutCalculation : AnchorageCalculationDecorator
	{
		public AnchoragePryOutCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.PryOutCheck()));
			SetFormulas(() => formulasGenerator.GetConcretePryoutResistanceFormula());
			SetViewProperties(
				GetPropertyName(() => ((IAnchorFormulasContext)CalculationContext).Vrkcp));
		}
	}
}
