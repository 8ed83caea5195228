using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Steel failure of the anchor in shear without lever arm.
	/// </summary>
	public class AnchorageBaseShearCalculation : AnchorageCalculationDecorator
	{
		public AnchorageBaseShearCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.BoltShearResistanceCheck(false)));
			SetFormulas(() => formulasGenerator.GetAnchorSteelShearResistanceFormula());
			SetViewProperties(
				GetPropertyName(() => ((IBoltCheckResData)CalculationContext).BoltShearResistance));
		}
	}
}
