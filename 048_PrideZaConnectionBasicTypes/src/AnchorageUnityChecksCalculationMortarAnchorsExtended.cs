using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Anchors under a mortar joint: the interaction of steel failure and, apart, of the concrete failure modes.
	/// </summary>
	public class AnchorageUnityChecksCalculationMortarAnchorsExtended : AnchorageCalculationDecorator
	{
		public AnchorageUnityChecksCalculationMortarAnchorsExtended(IAnchorageCalculation anchorsCalculation, bool isExecutable)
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
