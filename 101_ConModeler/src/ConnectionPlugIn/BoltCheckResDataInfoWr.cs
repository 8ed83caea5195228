using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one BoltCheckResDataInfo row of the check results, with the values its view model shows.
	/// </summary>
	public class BoltCheckResDataInfoWr : BaseCheckResDataWr<BoltCheckResDataInfo>
	{
		[InjectionConstructor]
		public BoltCheckResDataInfoWr(IUnityContainer unity) : base(unity)
		{
		}

		public double BoltTensionResistance { get { return myValue.BoltTensionResistance; } }

		public double CompressionResistance { get { return myValue.CompressionResistance; } }

		public double MomentResistance { get { return myValue.MomentResistance; } }

		public double BoltPunchingResistance { get { return myValue.BoltPunchingResistance; } }

		public double BoltShearResistance { get { return myValue.BoltShearResistance; } }

		public double BoltShearResistanceAnchor { get { return myValue.BoltShearResistanceAnchor; } }

		public double BoltShearResistanceTension { get { return myValue.BoltShearResistanceTension; } }

		public double SlipResistanceCoeff { get { return myValue.SlipResistanceCoeff; } }

		public double StandOffGap { get { return myValue.StandOffGap; } }

		public double BoltPreloadedForce { get { return myValue.BoltPreloadedForce; } }
	}
}
