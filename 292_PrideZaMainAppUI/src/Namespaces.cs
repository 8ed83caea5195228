// Namespaces that the member app's start (116's App) imports (using lines) but from which it takes
// no type. An empty namespace is not written into an assembly, so the program project compiles this
// file beside the App.
namespace PrideZa.BasicTypes
{
}

namespace SyneLin.WsCommon.SettingsStorage
{
}

namespace SyneLin.PlugIn.Framework.Settings
{
}
