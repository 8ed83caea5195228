using System.Collections.Generic;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Data;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one WeldCheckResData row of the check results, with the values its view model shows.
	/// </summary>
	public class WeldCheckResDataWr : BaseCheckResDataWr<WeldCheckResData>
	{
		[InjectionConstructor]
		public WeldCheckResDataWr(IUnityContainer unity) : base(unity)
		{
		}

		public string JoinedItemName { get { return myValue.JoinedItemName; } }

		public WeldTypeCode WeldType2 { get { return myValue.WeldType2; } }

		public double DesignedThickness { get { return myValue.DesignedThickness; } }

		public double LegSize { get { return myValue.LegSize; } }

		public double Length { get { return myValue.Length; } }

		public double LengthElem { get { return myValue.LengthElem; } }

		public double LengthElemReduced { get { return myValue.LengthElemReduced; } }

		public double MaxEquivalentStress { get { return myValue.MaxEquivalentStress; } }

		public double EquivalentStressResistance { get { return myValue.EquivalentStressResistance; } }

		public double SigmaPerpendicular { get { return myValue.SigmaPerpendicular; } }

		public double Taux { get { return myValue.Taux; } }

		public double Tauxwf { get { return myValue.Tauxwf; } }

		public double Sigmawf { get { return myValue.Sigmawf; } }

		public double Tauy { get { return myValue.Tauy; } }

		public double SigmaPerpendicularResistance { get { return myValue.SigmaPerpendicularResistance; } }

		public double UnityCheckStress { get { return myValue.UnityCheckStress; } }

		public double UnityCheckWeld { get { return myValue.UnityCheckWeld; } }

		public double UnityCheckBaseMetal { get { return myValue.UnityCheckBaseMetal; } }

		public string MaterialName { get { return myValue.MaterialName; } }

		public double Rnd { get { return myValue.Rnd; } }

		public double Fn { get { return myValue.Fn; } }

		public double WeldLongitudinalForce { get { return myValue.WeldLongitudinalForce; } }

		public double WeldTransversalForce { get { return myValue.WeldTransversalForce; } }

		public double WeldLongitudinalResistance { get { return myValue.WeldLongitudinalResistance; } }

		public double WeldTransverseResistance { get { return myValue.WeldTransversalResistance; } }

		public double Fuw { get { return myValue.Fuw; } }

		public IList<int> Items { get { return myValue.Items; } }

		public double PlasticStrain { get { return myValue.PlasticStrain; } }

		public bool PlasticRedistribution { get { return myValue.PlasticRedistribution; } }

		public double PlasticCapacity { get { return myValue.PlasticCapacity; } }

		public bool Detailing { get { return myValue.Detailing; } }

		public WeldCheckMethodHK WeldCheckMethodHK { get { return myValue.WeldCheckMethodHK; } }
	}
}
