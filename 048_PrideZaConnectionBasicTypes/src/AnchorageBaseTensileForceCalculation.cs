using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Shows the anchor's tension force.
	/// </summary>
	public class AnchorageBaseTensileForceCalculation : AnchorageCalculationDecorator
	{
		public AnchorageBaseTensileForceCalculation(IAnchorageCalculation anchorageCalculation, bool isExecutable)
			: base(anchorageCalculation, isExecutable)
		{
			SetViewProperties(
				GetPropertyName(() => CalculationContext.BoltTensionForce));
		}
	}
}
