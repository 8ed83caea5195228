using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one PlateCheckResDataInfo row of the check results, with the values its view model shows.
	/// </summary>
	public class PlateCheckResDataInfoWr : BaseCheckResDataWr<PlateCheckResDataInfo>
	{
		[InjectionConstructor]
		public PlateCheckResDataInfoWr(IUnityContainer unity) : base(unity)
		{
		}

		public double MaterialFy { get { return myValue.MaterialFy; } }

		public double MaterialFu { get { return myValue.MaterialFu; } }

		public double LimitPlasticStrain { get { return myValue.LimitPlasticStrain; } }

		public double Gammaov { get { return myValue.Gammaov; } }

		public double Gammash { get { return myValue.Gammash; } }

		public double ResSafetyFactor { get { return myValue.ResSafetyFactor; } }

		public double MaterialFyFEM { get { return myValue.MaterialFyFEM; } }
	}
}
