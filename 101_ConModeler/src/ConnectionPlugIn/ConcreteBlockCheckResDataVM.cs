/*
 * Presents one concrete block check result as read-only properties, with
 * ConcreteBlockCheckResDataWr as the base class's wrapper type. Each getter returns the same-named
 * member of Wrapper unchanged, including the text values LoadCase and ConcreteGrade and the
 * ReinforcedConcretePad flag. Any calculation of these values therefore happens outside this
 * class.
 */
using System.Collections.Concurrent;
using SyneLin.Connections;
using PrideZa.Plugin;
using Prism.Commands;
using Prism.Mvvm;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	public class ConcreteBlockCheckResDataVM : BaseCheckResDataVM<ConcreteBlockCheckResDataWr>
	{
		/// <summary>
		/// Hands the container straight to the base constructor and adds no state.
		/// </summary>
		public ConcreteBlockCheckResDataVM(IUnityContainer container) : base(container)
		{
		}

		public double AddBearingWidth { get => Wrapper.AddBearingWidth; }
		public double AverageStress { get => Wrapper.AverageStress; }
		public double Fjd { get => Wrapper.Fjd; }
		public double Nsd { get => Wrapper.Nsd; }
		public double Fck { get => Wrapper.Fck; }
		public double FckExt { get => Wrapper.FckExt; }
		public double Kj { get => Wrapper.Kj; }
		public double Aeff { get => Wrapper.Aeff; }
		public double Aeff2 { get => Wrapper.Aeff2; }
		public double AeffNet { get => Wrapper.AeffNet; }
		public string LoadCase { get => Wrapper.LoadCase; }
		public double UnityCheckStress { get => Wrapper.UnityCheckStress; }
		public double CrtBearingStrength { get => Wrapper.CrtBearingStrength; }
		public bool ReinforcedConcretePad { get => Wrapper.ReinforcedConcretePad; }
		public double EffAreaOffset { get => Wrapper.EffAreaOffset; }
		public string ConcreteGrade { get => Wrapper.ConcreteGrade; }
	}
}
