using SyneLin.Connections.Data;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one BoltCheckResData row of the check results, with the values its view model shows.
	/// </summary>
	public class BoltCheckResDataWr : BaseCheckResDataWr<BoltCheckResData>
	{
		[InjectionConstructor]
		public BoltCheckResDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public string BoltAssemblyName { get { return myValue.BoltAssemblyName; } }

		public double BoltTensionResistance { get { return myValue.BoltTensionResistance; } }

		public double BoltPunchingResistance { get { return myValue.BoltPunchingResistance; } }

		public double BoltTensionForce { get { return myValue.BoltTensionForce; } }

		public double BoltShearForce { get { return myValue.BoltShearForce; } }

		public string BoltShearForceString { get { return myValue.BoltShearForceString; } }

		public double ConeBreakoutResistance { get { return myValue.ConeBreakoutResistance; } }

		public double PullOutResistance { get { return myValue.PullOutResistance; } }

		public double UnityCheckTension { get { return myValue.UnityCheckTension; } }

		public double UnityCheckTensionMax { get { return myValue.UnityCheckTensionMax; } }

		public double UnityCheckShear { get { return myValue.UnityCheckShear; } }

		public double UnityCheckShearMax { get { return myValue.UnityCheckShearMax; } }

		public double InteractionTensionShear { get { return myValue.InteractionTensionShear; } }

		public double InteractionTensionShearSteelAUS { get { return myValue.InteractionTensionShearSteelAUS; } }

		public double InteractionTensionShearConcreteAUS { get { return myValue.InteractionTensionShearConcreteAUS; } }

		public double InteractionTensionShearSteel { get { return myValue.InteractionTensionShearSteel; } }

		public double InteractionTensionShearConcrete { get { return myValue.InteractionTensionShearConcrete; } }

		public double InteractionTensionShearSteelConcrete { get { return myValue.InteractionTensionShearSteelConcrete; } }

		public double InteractionTensionShearAnchor { get { return myValue.InteractionTensionShearAnchor; } }

		public double InteractionAxialLoadBending { get { return myValue.InteractionAxialLoadBending; } }

		public bool ConcreteEdgefailure { get { return myValue.ConcreteEdgefailure; } }

		public double ConcreteEdgefailureResistance { get { return myValue.ConcreteEdgeFailureResistance; } }

		public bool ConcretePryOutfailure { get { return myValue.ConcretePryOutfailure; } }

		public double ConcretePryOutfailureResistance { get { return myValue.ConcretePryOutfailureResistance; } }

		public bool Detailing { get { return myValue.Detailing; } }

		public string DetailingMsg { get { return myValue.DetailingMsg; } }

		public double BoltShearResistanceAnchor { get { return myValue.BoltShearResistanceAnchor; } }

		public double BoltShearResistanceAnchorLeverArm { get { return myValue.BoltShearResistanceAnchorLeverArm; } }

		public double BoltShearResistance { get { return myValue.BoltShearResistance; } }

		public double CompressionResistance { get { return myValue.CompressionResistance; } }

		public double MomentResistance { get { return myValue.MomentResistance; } }

		public double UnityCheckCompression { get { return myValue.UnityCheckCompression; } }

		public double UnityCheckBending { get { return myValue.UnityCheckBending; } }

		public double BoltMomentForce { get { return myValue.BoltMomentForce; } }

		public double BoltBearingResistance { get { return myValue.BoltBearingResistance; } }

		public double TearOutResistance { get { return myValue.TearOutResistance; } }

		public double ConcretePullOutResistance { get { return myValue.ConcretePullOutResistance; } }

		public double ConcreteShearBreakOutResistance { get { return myValue.ConcreteShearBreakOutResistance; } }

		public double SlipResistanceCoeff { get { return myValue.SlipResistanceCoeff; } }

		public double LinearInteraction { get { return myValue.LinearInteraction; } }

		public double LinearInteractionConcrete { get { return myValue.LinearInteractionConcrete; } }

		public BasePlateContactType BasePlateContactType { get { return myValue.BasePlateContactType; } }

		public double BoltPreloadedForce { get { return myValue.BoltPreloadedForce; } }

		public bool CanAnchorsBeChecked { get { return myValue.CanAnchorsBeChecked; } }

		public double BearingResistance_Bolt { get { return myValue.BearingResistance_Bolt; } }

		public double BearingResistance_ConParts { get { return myValue.BearingResistance_ConParts; } }
	}
}
