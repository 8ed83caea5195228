using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one PlateCheckLocalDeformation row of the check results, with the values its view model shows.
	/// </summary>
	public class PlateCheckLocalDeformationWr : BaseCheckResDataWr<PlateCheckLocalDeformation>
	{
		[InjectionConstructor]
		public PlateCheckLocalDeformationWr(IUnityContainer unity) : base(unity)
		{
		}

		public double Thickness { get { return myValue.Thickness; } }

		public double Csize { get { return myValue.Csize; } }

		public double MaxDeformation { get { return myValue.MaxDeformation; } }

		public double MaxDeformationRatio { get { return myValue.MaxDeformationRatio; } }

		public double LimitDeformation { get { return myValue.LimitDeformation; } }
	}
}
