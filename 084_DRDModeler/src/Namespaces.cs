// Namespaces that the DRD editor's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace SyneLin.Toolbox
{
}

namespace SyneLin.WsLibCss
{
}

namespace DRDModeler.DataProviderService.BasicDataTypes
{
}

namespace DRDModeler.ViewModelCommon
{
}

namespace SyneLin.WsCommon.PlugIn
{
}

namespace SyneLin.PlugIn.Framework.Controls
{
}

namespace SyneLin.WsLibCssClient.Constants
{
}

namespace DRDModeler.Main.ViewModel
{
}

namespace DRDModeler.Settings
{
}

namespace PrideZa.Imageating
{
}

namespace PrideZa.Generics
{
}
