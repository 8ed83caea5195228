/*
 * Registers the plate editor services once: if IPlateEditor is already registered, the call does
 * nothing. Otherwise it adds a default IUnitsProvider only when none exists, then the PlateEditor
 * type, a shared LibOpPeFactory instance, and an IWsLib registered under the name "LibOpPe".
 */
using ConModeler.PlateEditor.DataContract;
using ConModeler.PlateEditor.DataContract.Service;
using ConModeler.PlateEditor.Service.Tools;
using SyneLin.Common;
using SyneLin.WsLib.PlugIn;
using Unity;

namespace ConModeler.PlateEditor.Service
{
  public class PlateEditorModule : IWsServiceModule
  {
    public void Registre(WsServiceContainer wsContainer)
    {
      if (!wsContainer.IsRegistered<IPlateEditor>(null))
      {
        if (!wsContainer.Container.IsRegistered<IUnitsProvider>())
          wsContainer.Container.RegisterType<IUnitsProvider, UnitsProvider>();

        wsContainer.RegisterType<IPlateEditor, PlateEditor>();

        // The factory is created with the underlying container and registered as an instance
        // before the IWsLib registration that is built on the factory type.
        LibOpPeFactory factory = new LibOpPeFactory(wsContainer.Container);
        wsContainer.Container.RegisterInstance(factory);
        wsContainer.RegisterType<IWsLib, WsLibMulti<ILibOpPeItem, LibOpPeFactory>>("LibOpPe");
      }
    }
  }
}
