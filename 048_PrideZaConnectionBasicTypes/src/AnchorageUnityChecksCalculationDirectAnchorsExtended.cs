using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Anchors in a plate lying on the concrete: the interaction of steel failure and, apart, of the concrete failure modes.
	/// </summary>
	public class AnchorageUnityChecksCalculationDirectAnchorsExtended : AnchorageCalculationDecorator
	{
		public AnchorageUnityChecksCalculationDirectAnchorsExtended(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.InteractionTensionShearSteelCheck()),
				GetMethodInfo<IAnchorCommonChecks>((i) => i.InteractionTensionShearConcreteCheck()));
			SetFormulas(() => formulasGenerator.GetTensionShearSteelInteractionFormula(), () => formulasGenerator.GetTensionShearConcreteInteractionFormula());
			SetViewProperties(
				GetPropertyName(() => CalculationContext.UnityCheckTensionMax),
				GetPropertyName(() => CalculationContext.UnityCheckShearMax),
				GetPropertyName(() => ((IBoltCheckResData)CalculationContext).InteractionTensionShear));
		}
	}
}
