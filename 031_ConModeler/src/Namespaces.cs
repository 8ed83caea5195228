// Namespaces that the connection modeller's files import (using lines) but from which they use no
// type. Declaring them lets those files compile as they are written.
namespace ConModeler.PlateEditor.Service.Tools
{
}

namespace GALVENO.StructModel.Implant
{
}

namespace PrideZa.BaseOutput.Data
{
}

namespace SyneLin.WsBaseCore.DataProvider
{
}
