using SyneLin.Connections.Data;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one FatigueCheckResData row of the check results, with the values its view model shows.
	/// </summary>
	public class FatigueCheckResDataWr : BaseCheckResDataWr<FatigueCheckResData>
	{
		[InjectionConstructor]
		public FatigueCheckResDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public WeldTypeCode WeldType2 { get { return myValue.WeldType2; } }

		public double DesignedThickness { get { return myValue.DesignedThickness; } }

		public string JoinedItemName { get { return myValue.JoinedItemName; } }

		public double NormalStress { get { return myValue.NormalStress; } }

		public double ShearStress { get { return myValue.ShearStress; } }

		public double NormalStress2 { get { return myValue.NormalStress2; } }

		public double ShearStress2 { get { return myValue.ShearStress2; } }

		public double Length { get { return myValue.Length; } }

		public string PlateName { get { return myValue.PlateName; } }

		public int OriginId { get { return myValue.OriginId; } }
	}
}
