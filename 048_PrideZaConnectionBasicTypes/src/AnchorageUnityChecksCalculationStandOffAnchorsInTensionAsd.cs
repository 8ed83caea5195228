using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Stand-off anchors in tension, allowable strength design: the linear interaction in the anchor's steel.
	/// </summary>
	public class AnchorageUnityChecksCalculationStandOffAnchorsInTensionAsd : AnchorageCalculationDecorator
	{
		public AnchorageUnityChecksCalculationStandOffAnchorsInTensionAsd(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IStandOffAnchorCommonChecks>((i) => i.StandOffSteelInteractionCheck()));
			SetFormulas(() => formulasGenerator.GetStandoffSteelLinearInteractionFormula());
			SetViewProperties(
				GetPropertyName(() => CalculationContext.UnityCheckTensionMax),
				GetPropertyName(() => CalculationContext.UnityCheckShearMax));
		}
	}
}
