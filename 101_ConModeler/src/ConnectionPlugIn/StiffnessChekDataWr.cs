using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one StiffnessChekData row of the check results, with the values its view model shows.
	/// </summary>
	public class StiffnessChekDataWr : BaseCheckResDataWr<StiffnessChekData>
	{
		[InjectionConstructor]
		public StiffnessChekDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public double Nx { get { return myValue.Nx; } }

		public double Dx { get { return myValue.Dx; } }

		public double Kx { get { return myValue.Kx; } }

		public double Myz { get { return myValue.Myz; } }

		public double NMjrd { get { return myValue.NMjrd; } }

		public double TheoreticalLength { get { return myValue.TheoreticalLength; } }

		public double Ryz { get { return myValue.Ryz; } }

		public double RyzCapacity { get { return myValue.RyzCapacity; } }

		public double Kyz { get { return myValue.Kyz; } }

		public double Sjini { get { return myValue.Sjini; } }

		public string Component { get { return myValue.Component; } }

		public string KyzClassification { get { return myValue.KyzClassification; } }

		public double KyzLimitRigid { get { return myValue.KyzLimitRigid; } }

		public double KyzLimitPinned { get { return myValue.KyzLimitPinned; } }
	}
}
