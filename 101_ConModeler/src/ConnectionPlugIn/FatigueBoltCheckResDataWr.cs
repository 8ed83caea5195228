using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one FatigueBoltCheckResData row of the check results, with the values its view model shows.
	/// </summary>
	public class FatigueBoltCheckResDataWr : BaseCheckResDataWr<FatigueBoltCheckResData>
	{
		[InjectionConstructor]
		public FatigueBoltCheckResDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public double NormalStress { get { return myValue.NormalStress; } }

		public double ShearStress { get { return myValue.ShearStress; } }

		public string BoltAssemblyName { get { return myValue.BoltAssemblyName; } }
	}
}
