// The piece of 133's App that its start's holder InstanceHolder68 calls: WsApp's own WsOnStartup,
// which only the App itself can call past its override.
using System.Windows;

namespace SlabModelerApp
{
    public partial class App
    {
        internal void WsBaseStartup(StartupEventArgs e)
        {
            base.WsOnStartup(e);
        }
    }
}
