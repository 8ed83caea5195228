using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one WeldCheckResDataInfo row of the check results, with the values its view model shows.
	/// </summary>
	public class WeldCheckResDataInfoWr : BaseCheckResDataWr<WeldCheckResDataInfo>
	{
		[InjectionConstructor]
		public WeldCheckResDataInfoWr(IUnityContainer unity) : base(unity)
		{
		}

		public double EquivalentStressResistance { get { return myValue.EquivalentStressResistance; } }

		public double SigmaPerpendicularResistance { get { return myValue.SigmaPerpendicularResistance; } }

		public double BetaW { get { return myValue.BetaW; } }

		public string ItemName { get { return myValue.ItemName; } }
	}
}
