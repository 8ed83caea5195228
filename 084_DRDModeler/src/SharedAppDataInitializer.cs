/*
 * Run prepares the window context, then a group list and an MPRL manager that are both stored in
 * the Windows registry. It registers the manager and an IIdeaProject mapping in AppContainer.
 * Close shuts down only the window context.
 */
using SyneLin.Common;
using System.Windows;

using SyneLin.MprlModel.StorageManager;
using SyneLin.WsLib;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using Unity;


namespace DRDModeler
{
  public static class SharedAppDataInitializer
  {
    public static void Run(Application app)
    {
      WindowContext.Initialize(app);
      GroupList.Initialize(StorageType.WIN_REGISTRY, null);
      IMprlManager manager = MprlManagerWrapper.Instance_Wrapper;
      manager.Init(StorageType.WIN_REGISTRY);
      AppContainer.Instance.RegisterInstance<IMprlManager>(manager);
      AppContainer.Instance.RegisterType<SyneLin.IIdeaProject, SyneLin.IdeaProject>();
    }

    public static void Close()
    {
      WindowContext.Close();
    }
  }
}
