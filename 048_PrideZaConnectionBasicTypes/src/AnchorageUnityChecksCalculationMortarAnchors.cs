using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Anchors under a mortar joint: the interaction of tension and shear over all failure modes.
	/// </summary>
	public class AnchorageUnityChecksCalculationMortarAnchors : AnchorageCalculationDecorator
	{
		public AnchorageUnityChecksCalculationMortarAnchors(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.InteractionTensionShearCheck()));
			SetFormulas(() => formulasGenerator.GetTensionShearInteractionFormula());
			SetViewProperties(
				GetPropertyName(() => CalculationContext.UnityCheckTensionMax),
				GetPropertyName(() => CalculationContext.UnityCheckShearMax),
				GetPropertyName(() => ((IBoltCheckResData)CalculationContext).InteractionTensionShear));
		}
	}
}
