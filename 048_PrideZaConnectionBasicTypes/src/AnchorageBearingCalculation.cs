using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Bearing of the base plate at the anchor's hole.
	/// </summary>
	public class AnchorageBearingCalculation : AnchorageCalculationDecorator
	{
		public AnchorageBearingCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.BearingCheck()));
			SetViewProperties(
				GetPropertyName(() => CalculationContext.BearingResistance),
				GetPropertyName(() => ((IAnchorFormulasContext)CalculationContext).UnityCheckBearing));
		}
	}
}
