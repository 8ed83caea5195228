using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one BasePlateShearCheckResData row of the check results, with the values its view model shows.
	/// </summary>
	public class BasePlateShearCheckResDataWr : BaseCheckResDataWr<BasePlateShearCheckResData>
	{
		[InjectionConstructor]
		public BasePlateShearCheckResDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public double Vrdx { get { return myValue.Vrdx; } }

		public double Vrdy { get { return myValue.Vrdy; } }

		public double BearingResistance { get { return myValue.BearingResistance; } }

		public double Pbr { get { return myValue.Pbr; } }

		public double Vcb { get { return myValue.Vcb; } }

		public double V { get { return myValue.V; } }

		public double Vx { get { return myValue.Vx; } }

		public double Vy { get { return myValue.Vy; } }

		public double Vr { get { return myValue.Vr; } }

		public double FrictionCoefficient { get { return myValue.FrictionCoefficient; } }

		public string ShearIronCss { get { return myValue.ShearIronCss; } }

		public bool ShearIronApplied { get { return myValue.ShearIronApplied; } }

		public double UnityCheck { get { return myValue.UnityCheck; } }

		public double Nsd { get { return myValue.Nsd; } }

		public double ShearLugProjectionArea { get { return myValue.ShearLugProjectionArea; } }

		public double ShearLugForce { get { return myValue.ShearLugForce; } }

		public double AvcConeBreakoutArea { get { return myValue.AvcConeBreakoutArea; } }
	}
}
