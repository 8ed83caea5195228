/*
 * Registers presentation controls in the Unity container. Each can then be resolved as a Control
 * under a string shaped like a full type name. The registrations run from RegisterTypes, and
 * OnInitialized does nothing.
 */
using GALVENO.UI.StructModel.SteelStructureView;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel
{
	public class StructModule : GALVENO.UI.Common.Modules.IIdeaModule
	{
		private readonly IIdeaContainer container;

		public StructModule(IIdeaContainer container)
		{
			this.container = container;
		}

		public void OnInitialized(IIdeaContainer container)
		{
		}

		public void RegisterTypes(IIdeaContainer container)
		{
			RegisterViewsAndServices(container);
		}

		protected static void RegisterViewsAndServices(IIdeaContainer container)
		{
			// The restraint point key and the restraint line key both resolve to the same
			// LTBRestraintPointV view.
			container.RegisterType<Control, LTBRestraintPointV>("GALVENO.StructModel.Structure.LTBRestraintPoint");
			container.RegisterType<Control, LTBRestraintPointV>("GALVENO.StructModel.Structure.LTBRestraintLine");
			container.RegisterType<Control, WebOpeningV>("GALVENO.StructModel.Structure.WebOpening");
			container.RegisterType<Control, Notch>("GALVENO.StructModel.Structure.Notch");
			container.RegisterType<Control, SteelMemberDataNewEditV>("GALVENO.UI.StructModel.SteelMemberDataNewEditVM");
		}
	}
}
