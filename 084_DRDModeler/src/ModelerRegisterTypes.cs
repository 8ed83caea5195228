using DRDModeler.DRDPlugIn;
using SyneLin.Common;
using SyneLin.WsBase;
using Unity;

namespace DRDModeler
{
	/// <summary>
	/// What 158's App registers once, before any window: the program's shared container
	/// (<see cref="SharedAppData.Container"/>) with the DRD service side that 058's editors resolve:
	/// the units, the main editor and the DRD editor.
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
			container.RegisterType<IMainEditor, MainEditor>();
			container.RegisterType<IDRDEditor, DRDEditor>();
		}
	}
}
