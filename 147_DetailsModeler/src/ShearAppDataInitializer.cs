/*
 * Sets up shared services at application start-up. It hands the application and the application
 * storage type to helper calls, obtains an IMprlManager, configures its storage, then registers it
 * and the IIdeaProject mapping in a container. Close runs a shutdown helper.
 */
using System.Windows;
using App.Singletons;
using SyneLin;
using SyneLin.MPRL;
using SyneLin.MprlModel.StorageManager;
using Unity;
using IdeaProject = SyneLin.IdeaProject.IdeaProject;

namespace DetailsModeler
{
   public static class ShearAppDataInitializer
   {
      public static void Run(Application app)
      {
         InstanceHolder068.Invoke(app, -1);
         InstanceHolder112.Invoke(StorageType.Application, null);
         IMprlManager mprlManager = InstanceHolder31.Invoke();
         StorageConfigurator.Configure(mprlManager, StorageType.Application);
         // The manager is configured before it is registered, so anything that resolves
         // IMprlManager gets that same configured instance.
         InstanceHolder1112.Invoke().RegisterInstance<IMprlManager>(mprlManager);
         InstanceHolder1112.Invoke().RegisterType<IIdeaProject, IdeaProject>();
      }

      public static void Close()
      {
         ShutdownHelper.Invoke();
      }
   }
}
namespace App.Singletons {
  using System;

  internal class AssemblyInfoAttribute : Attribute
  {
    public AssemblyInfoAttribute(string str)
    {
    }
  }
}
