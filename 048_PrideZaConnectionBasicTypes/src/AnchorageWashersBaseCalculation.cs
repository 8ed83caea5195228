using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// The bearing area of the anchor's head or washer.
	/// </summary>
	public class AnchorageWashersBaseCalculation : AnchorageCalculationDecorator
	{
		public AnchorageWashersBaseCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.WasherAreaCalculation()));
			SetViewProperties(
				GetPropertyName(() => ((IAnchorFormulasContext)CalculationContext).Ah));
		}
	}
}
