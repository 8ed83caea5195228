using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Stand-off anchors in tension after SNIP: the linear interaction in the anchor's steel and the interaction of the largest tension and shear ratios.
	/// </summary>
	public class AnchorageUnityChecksCalculationStandOffAnchorsInTensionSNIP : AnchorageCalculationDecorator
	{
		public AnchorageUnityChecksCalculationStandOffAnchorsInTensionSNIP(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IStandOffAnchorCommonChecks>((i) => i.StandOffSteelInteractionCheck()),
				GetMethodInfo<IAnchorCommonChecks>((i) => i.InteractionTensionShearCheck()));
			SetFormulas(() => formulasGenerator.GetStandoffSteelLinearInteractionFormula(), () => formulasGenerator.GetTensionShearInteractionFormula());
			SetViewProperties(
				GetPropertyName(() => CalculationContext.UnityCheckTensionMax),
				GetPropertyName(() => CalculationContext.UnityCheckShearMax));
		}
	}
}
