using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Pull-out of the anchor's head and blow-out of the concrete near an edge.
	/// </summary>
	public class AnchorageWashersTensionCalculation : AnchorageCalculationDecorator
	{
		public AnchorageWashersTensionCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.PullOutCheck()),
				GetMethodInfo<IAnchorCommonChecks>((i) => i.BlowOutCheck()));
			SetFormulas(() => formulasGenerator.GetConcretePulloutResistanceFormula(), () => formulasGenerator.GetConcreteBlowoutResistanceFormula());
			SetViewProperties(
				GetPropertyName(() => ((IAnchorFormulasContext)CalculationContext).Nrkp),
				GetPropertyName(() => ((IAnchorFormulasContext)CalculationContext).Nrkcb));
		}
	}
}
