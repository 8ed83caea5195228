using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Steel failure of the anchor in shear with lever arm, under a mortar joint.
	/// </summary>
	public class AnchorageLeverArmShearCalculation : AnchorageCalculationDecorator
	{
		public AnchorageLeverArmShearCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.LeverArmShearCheck()));
			SetFormulas(() => formulasGenerator.GetAnchorSteelShearResistanceFormula());
			SetViewProperties(
				GetPropertyName(() => ((IAnchorFormulasContext)CalculationContext).LeverArmShear),
				GetPropertyName(() => ((IAnchorFormulasContext)CalculationContext).Mrks));
		}
	}
}
