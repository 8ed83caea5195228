using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Stand-off anchors in tension: the linear interaction in the anchor's steel and the interaction of the concrete failure modes.
	/// </summary>
	public class AnchorageUnityChecksCalculationStandOffAnchorsInTensionExtended : AnchorageCalculationDecorator
	{
		public AnchorageUnityChecksCalculationStandOffAnchorsInTensionExtended(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IStandOffAnchorCommonChecks>((i) => i.StandOffSteelInteractionCheck()),
				GetMethodInfo<IStandOffAnchorCommonChecks>((i) => i.StandOffConcreteInteractionCheck()));
			SetFormulas(() => formulasGenerator.GetStandoffSteelLinearInteractionFormula(), () => formulasGenerator.GetStandoffConcreteLinearInteractionFormula());
			SetViewProperties(
				GetPropertyName(() => CalculationContext.UnityCheckTensionMax),
				GetPropertyName(() => CalculationContext.UnityCheckShearMax));
		}
	}
}
