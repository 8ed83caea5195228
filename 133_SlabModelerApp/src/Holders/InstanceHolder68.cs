using System.Windows;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: the Ws start of its base (WsApp's WsOnStartup, with the
    /// licence module checks), run once its main window is set, as the base start expects.</summary>
    internal static class InstanceHolder68
    {
        internal static void Invoke(SlabModelerApp.App app, StartupEventArgs e)
        {
            app.WsBaseStartup(e);
        }
    }
}
