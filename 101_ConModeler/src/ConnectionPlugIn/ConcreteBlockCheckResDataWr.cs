using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one ConcreteBlockCheckResData row of the check results, with the values its view model shows.
	/// </summary>
	public class ConcreteBlockCheckResDataWr : BaseCheckResDataWr<ConcreteBlockCheckResData>
	{
		[InjectionConstructor]
		public ConcreteBlockCheckResDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public double AddBearingWidth { get { return myValue.AddBearingWidth; } }

		public double AverageStress { get { return myValue.AverageStress; } }

		public double Fjd { get { return myValue.Fjd; } }

		public double Nsd { get { return myValue.Nsd; } }

		public double Fck { get { return myValue.Fck; } }

		public double FckExt { get { return myValue.FckExt; } }

		public double Kj { get { return myValue.Kj; } }

		public double Aeff { get { return myValue.Aeff; } }

		public double Aeff2 { get { return myValue.Aeff2; } }

		public double AeffNet { get { return myValue.AeffNet; } }

		public double UnityCheckStress { get { return myValue.UnityCheckStress; } }

		public double CrtBearingStrength { get { return myValue.CrtBearingStrength; } }

		public bool ReinforcedConcretePad { get { return myValue.ReinforcedConcretePad; } }

		public double EffAreaOffset { get { return myValue.EffAreaOffset; } }

		public string ConcreteGrade { get { return myValue.ConcreteGrade; } }
	}
}
