using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Steel failure of the anchor in tension.
	/// </summary>
	public class AnchorageBaseTensionCalculation : AnchorageCalculationDecorator
	{
		public AnchorageBaseTensionCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.BoltTensionResistanceCheck(false)));
			SetFormulas(() => formulasGenerator.GetAnchorSteelTensionResistanceFormula());
			SetViewProperties(
				GetPropertyName(() => CalculationContext.BoltTensionResistance));
		}
	}
}
