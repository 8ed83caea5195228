using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Anchors under a mortar joint after SNIP: the interaction of the largest tension and shear ratios.
	/// </summary>
	public class AnchorageUnityChecksCalculationMortarAnchorsSNIP : AnchorageCalculationDecorator
	{
		public AnchorageUnityChecksCalculationMortarAnchorsSNIP(IAnchorageCalculation anchorsCalculation, bool isExecutable)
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
