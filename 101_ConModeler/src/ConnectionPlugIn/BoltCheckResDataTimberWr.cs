using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one BoltCheckResDataTimber row of the check results, with the values its view model shows.
	/// </summary>
	public class BoltCheckResDataTimberWr : BaseCheckResDataWr<BoltCheckResDataTimber>
	{
		[InjectionConstructor]
		public BoltCheckResDataTimberWr(IUnityContainer unity) : base(unity)
		{
		}

		public string BoltAssemblyName { get { return myValue.BoltAssemblyName; } }

		public double BoltTensionResistance { get { return myValue.BoltTensionResistance; } }

		public double BoltShearResistance { get { return myValue.BoltShearResistance; } }

		public double BoltBearingResistance { get { return myValue.BoltBearingResistance; } }

		public double BoltTensionForce { get { return myValue.BoltTensionForce; } }

		public string BoltShearForceString { get { return myValue.BoltShearForceString; } }
	}
}
