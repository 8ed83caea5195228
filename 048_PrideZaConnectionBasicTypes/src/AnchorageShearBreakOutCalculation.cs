using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Concrete edge failure in shear.
	/// </summary>
	public class AnchorageShearBreakOutCalculation : AnchorageCalculationDecorator
	{
		public AnchorageShearBreakOutCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
			: base(anchorsCalculation, isExecutable)
		{
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.ShearBreakOutCheck()));
			SetFormulas(() => formulasGenerator.GetShearBreakoutResistanceFormula());
			SetViewProperties(
				GetPropertyName(() => ((IAnchorFormulasContext)CalculationContext).Vrkc));
		}
	}
}
