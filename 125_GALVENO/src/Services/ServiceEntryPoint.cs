using System;
using System.Threading;
using System.Windows;
using GALVENO.Services.Steel.ServiceOne.DataModel;
using Unity;
using GALVENO.Services.Common;
using CI.DataModel;
using GALVENO.UI.Services.ServiceOne;
using GALVENO.UI.Services.ServiceOne.Properties;

namespace GALVENO.Services
{
	public class ServiceEntryPoint : IServiceEntryPoint, IDisposable
	{
    #region Member Variables
    IUnityContainer container = null;
    private bool disposed = false;
    #endregion

    public ServiceEntryPoint()
    {
      // Upgrade carries user settings over from an earlier installed version; clearing the flag
      // makes later instances in this process skip it.
      if (Settings.Default.CallUpgrade)
      {
        Settings.Default.Upgrade();
        Settings.Default.CallUpgrade = false;
      }
    }

    #region IServiceEntryPoint Members
    /// <summary>
    /// Gets model for this service
    /// </summary>
    /// <param name="unityContainer">Dependency injection container.</param>     
    /// <param name="progress">The callback action that updates progress information.</param>
    /// <param name="cancellationTokenSrc">The cancellation token.</param>
    /// <param name="data">Some data passed to the model creation.</param>
    /// <returns>IModel interface. For better IntelliSense, model should implement also interfaces for parent service. For example:
    /// public class MyServiceModel: IModel, IMyServiceModel{}
    /// </returns>
    public IModel GetModel(object unityContainer, Action<double, string> progress = null, CancellationTokenSource cancellationTokenSrc = null, object data = null)
    {
      // The argument must be an IUnityContainer; any other object leaves the field null and the
      // Resolve below fails.
      this.container = unityContainer as IUnityContainer;
      IServiceInputParam svcInput = container.Resolve<IServiceInputParam>();
      SteelServiceOneModel ssm = new SteelServiceOneModel(svcInput, container);
      UpdateStructModelDBManifest(svcInput.StructuralModel.StructModelDBManifest);
      ssm.InitializeDataAfterRead();
      ssm.ProjectFromEPW = true;
      return ssm;
    }

    /// <summary>
    /// Shows model ob service UI
    /// </summary>
    /// <param name="model">Model data</param>
    /// <param name="action">Call back when window is closed</param>
    /// <param name="parentWindow">This window is parent of the service</param>
    public void ShowModel(IModel model, object parentWindow = null, Action<object> action = null)
    {
        // Uses the container stored by GetModel, so GetModel must run on this instance first.
        GALVENO.UI.Services.ServiceOne.SteelServiceOne ssoApp = new GALVENO.UI.Services.ServiceOne.SteelServiceOne(container);
        Window window = null;
        // A parent that is not a WPF Window is ignored, and null is passed on as the owner.
        if (parentWindow != null && parentWindow is Window parent)
        {
            window = parent;
        }

        ssoApp.ShowWindow(model as SteelServiceOneModel, window);
        ssoApp.Dispose();
    }

    /// <summary>
    /// Gets Unity Injection container
    /// </summary>
    public object Container
    {
      get
      {
        return this.container;
      }
    }
    #endregion

    #region IDisposable members
    /// <summary>
    /// Dispose method in case you need to clear something.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      if (!this.disposed)
      {
        if (disposing)
        {
          // The container is only released here, not disposed, since it came from the caller.
          this.container = null;
        }
        this.disposed = true;
      }
    }
    #endregion  

    /// <summary>
    /// Updates the steel structure model database manifest.
    /// </summary>
    private static void UpdateStructModelDBManifest(IDatabaseManifest manifest)
    {

      manifest.UpdateModule("IdeaSteel", 1);
    }

    private void UpdateCheckResultsDBManifest()
    {
    }

  }
}
