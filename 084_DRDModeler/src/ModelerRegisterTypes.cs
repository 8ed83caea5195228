using SyneLin.Common;
using SyneLin.WsBase;
using Unity;

namespace DRDModeler
{
	/// <summary>
	/// What 158's App registers once, before any window: the program's shared container
	/// (<see cref="SharedAppData.Container"/>) with the DRD service side that 084's property view
	/// models resolve: the units. 058's main editor and DRD editor (MainEditor, DRDEditor), which
	/// the editors resolve here too, are pending, with the DRD editor's item (DRDEditorItem) and
	/// controllers; their registrations come with them.
	/// </summary>
	public static class ModelerRegisterTypes
	{
		public static void RegisterTypes()
		{
			if (SharedAppData.Container == null)
			{
				SharedAppData.Container = new UnityContainer();
			}

			IUnityContainer container = SharedAppData.Container;
			container.RegisterType<IUnitsProvider, UnitsProvider>();
		}
	}
}
