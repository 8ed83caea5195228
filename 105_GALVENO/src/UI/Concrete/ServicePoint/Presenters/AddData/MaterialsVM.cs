/*
 * Groups three material lists for prestressing steel, reinforcement and concrete, each built from
 * the same SingleCheckViewModel. It also carries the Unity container that MaterialsControl passes
 * to concrete presenters for editability.
 */
using CI.Common;
using GALVENO.Concrete.PresentationBase;
using GALVENO.StructModel.Libraries.Material;
using Unity;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.AddData
{
	public class MaterialsVM : NotifyPropertyChangedImpl
	{
		public MaterialsVM(SingleCheckViewModel viewModel, IUnityContainer unityContainer)
		{
			PrestressedVM = new SpecificMaterialsVM<IMatPrestressSteel, IMatPrestressSteel>(viewModel);
			ReinforcementVM = new SpecificMaterialsVM<IMatReinforcement, IMatReinforcement>(viewModel);
			ConcreteVM = new SpecificMaterialsVM<IMaterial, IMatConcrete>(viewModel);
			this.UnityContainer = unityContainer;
		}

		public SpecificMaterialsVM<IMatPrestressSteel, IMatPrestressSteel> PrestressedVM { get; set; }
		public SpecificMaterialsVM<IMatReinforcement, IMatReinforcement> ReinforcementVM { get; set; }
		public SpecificMaterialsVM<IMaterial, IMatConcrete> ConcreteVM { get; set; }

		public IUnityContainer UnityContainer { get; set; }

		/// <summary>
		/// Forwards the change notice to each of the three lists, in prestressing, reinforcement,
		/// concrete order.
		/// </summary>
		public void OnMaterialsChanged()
		{
			PrestressedVM.OnMaterialsChanged();
			ReinforcementVM.OnMaterialsChanged();
			ConcreteVM.OnMaterialsChanged();
		}
	}
}
