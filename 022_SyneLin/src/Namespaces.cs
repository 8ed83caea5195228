// Namespaces that 022's editors import (using lines) but from which they use no type. Declaring
// them lets those files compile as they are written.
namespace SyneLin.GcssModeler.VM
{
}

namespace SyneLin.GcssModeler.Wrapper
{
}

namespace SyneLin.GcssModeler.Infrastructure
{
}

namespace SyneLin.WsLibCssService.Model
{
}

namespace SyneLin.WsLibCssService.DataContract
{
}

namespace SyneLin.WsCommon.Model
{
}

namespace SyneLin.Prestress.DxfSelector
{
}
