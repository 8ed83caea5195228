using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one PlateCheckResData row of the check results, with the values its view model shows.
	/// </summary>
	public class PlateCheckResDataWr : BaseCheckResDataWr<PlateCheckResData>
	{
		[InjectionConstructor]
		public PlateCheckResDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public double Thickness { get { return myValue.Thickness; } }

		public double MaxStress { get { return myValue.MaxStress; } }

		public double ContactStress { get { return myValue.ContactStress; } }

		public double MaxStrain { get { return myValue.MaxStrain; } }

		public string MaterialName { get { return myValue.MaterialName; } }

		public double MaterialFy { get { return myValue.MaterialFy; } }

		public double MaterialDesignFy { get { return myValue.MaterialDesignFy; } }

		public double Gammash { get { return myValue.Gammash; } }

		public double MaterialFyGammaOv { get { return myValue.MaterialFyGammaOv; } }

		/// <summary>The ids of the plate's entities in the scene (the check task finds a picked plate's row by them).</summary>
		public System.Collections.Generic.IList<int> Items { get { return myValue.Items; } }
	}
}
