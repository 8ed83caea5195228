using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one BucklingCheckData row of the check results, with the values its view model shows.
	/// </summary>
	public class BucklingCheckDataWr : BaseCheckResDataWr<BucklingCheckData>
	{
		[InjectionConstructor]
		public BucklingCheckDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public int Shape { get { return myValue.Shape; } }

		public int ShapeInx { get { return myValue.ShapeInx; } }

		public double BuckligLoadCoefficient { get { return myValue.BuckligLoadCoefficient; } }
	}
}
