/*
 * Hosts the materials editors for a MaterialsVM data context. When an Ec2 or SIA concrete
 * presenter gets a new data context, the handlers pass the view model's Unity container to its
 * SetEditability, once per control instance. When the tab's data context changes, the concrete
 * template selector's Code follows the type of the selected concrete material. On load, the
 * control is disabled when the modeler reports nodal design functionality.
 */
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using GALVENO.UI.StructModel.Libraries.Material.Ec2;
using GALVENO.UI.StructModel.Libraries.Material.SIA;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SIA = GALVENO.StructModel.Libraries.Material.SIA;
using GFRP = GALVENO.StructModel.Libraries.Material.GFRP;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.AddData
{
	/// <summary>
	/// Interaction logic for MaterialsControl.xaml
	/// </summary>
	public partial class MaterialsControl : ObjectPresentationControl
	{
		private IRcsModeler rcsModeler;

		public MaterialsControl(IRcsModeler rcsModeler)
		{
			this.rcsModeler = rcsModeler;
			InitializeComponent();
		}

		/// <summary>
		/// Both concrete handlers share this flag, so only the first presenter that sees a
		/// MaterialsVM with a container gets SetEditability. Any later data-context change, on
		/// either presenter, is ignored.
		/// </summary>
		bool setUnityContainer = true;

		private void concreteEc2Control_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{

			MatConcreteEc2BasePresenter concreteControl = sender as MatConcreteEc2BasePresenter;
			MaterialsVM collection = this.DataContext as MaterialsVM;
			if (concreteControl != null && collection != null && collection.UnityContainer != null)
			{
				if (setUnityContainer)
				{
					concreteControl.SetEditability(collection.UnityContainer);
					setUnityContainer = false;
				}

			}
		}

		private void concreteSIAControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{

			MatConcreteSIABasePresenter concreteControl = sender as MatConcreteSIABasePresenter;
			MaterialsVM collection = this.DataContext as MaterialsVM;

			if (concreteControl != null && collection != null && collection.UnityContainer != null)
			{
				if (setUnityContainer)
				{
					concreteControl.SetEditability(collection.UnityContainer);
					setUnityContainer = false;
				}
			}
		}

		/// <summary>
		/// Only SIA and GFRP materials change Code. Any other selected material, or none, leaves
		/// the selector's previous Code in place.
		/// </summary>
		private void TabControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			MaterialsControl concreteCollection = this;
			MaterialConcreteTemplateSelector templateSelector = this.ContentControlConcrete.ContentTemplateSelector as MaterialConcreteTemplateSelector;
			var selectedMaterial = (concreteCollection.DataContext as MaterialsVM)?.ConcreteVM.SelectedMaterial;
			if (selectedMaterial != null)
			{

				if (selectedMaterial is SIA.IMatConcreteSIA)
				{
					templateSelector.Code = CountryCode.SIA;
				}
				else if (selectedMaterial is GFRP.IMatConcreteGFRP)
				{
					templateSelector.Code = CountryCode.GFRP;
				}
			}
		}

		/// <summary>
		/// The modeler comes from the constructor. A null modeler leaves the control enabled.
		/// </summary>
		private void MaterialControlLoaded(object sender, RoutedEventArgs e)
		{
			UserControl uc = sender as UserControl;
			if (uc != null && rcsModeler != null)
			{
				if (rcsModeler.GetFunctionality().Any(c => c == RcsFuncion.NodalDesign))
				{
					uc.IsEnabled = false;
				}
			}
		}
	}
}
