using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Allowable strength design: the anchor's steel in tension and shear and their interaction.
	/// </summary>
	public class AnchorageAiscAsdCalculation : AnchorageCalculationDecorator
	{
		public AnchorageAiscAsdCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.BoltTensionResistanceCheck(false)),
				GetMethodInfo<IAnchorCommonChecks>((i) => i.BoltShearResistanceCheck(false)),
				GetMethodInfo<IAnchorCommonChecks>((i) => i.InteractionTensionShearCheck()));
			SetFormulas(() => formulasGenerator.GetAnchorSteelTensionResistanceFormula(), () => formulasGenerator.GetAnchorSteelShearResistanceFormula(), () => formulasGenerator.GetTensionShearInteractionFormula());
			SetViewProperties(
				GetPropertyName(() => CalculationContext.BoltTensionResistance),
				GetPropertyName(() => ((IBoltCheckResData)CalculationContext).BoltShearResistance),
				GetPropertyName(() => CalculationContext.UnityCheckTensionMax),
				GetPropertyName(() => CalculationContext.UnityCheckShearMax),
				GetPropertyName(() => ((IBoltCheckResData)CalculationContext).InteractionTensionShear));
		}
	}
}
