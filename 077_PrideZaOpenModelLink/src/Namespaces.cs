// Namespaces that the part's files import (using lines) and that no built file of another part
// declares. Declaring them lets those files compile as they are written; the types the files
// use from them are written where their namespaces' siblings are.
namespace Connections.Model
{
}

namespace ConModeler.CPServices
{
}

namespace ConModeler.DataInterfaces
{
}

namespace GALVENO.StructModel.Analysis
{
}

namespace GALVENO.StructModel.Common3D
{
}

namespace GALVENO.StructModel.Fem.Model
{
}

namespace MprlModelPerst
{
}

namespace SyneLin.BimLink.Model
{
}

namespace SyneLin.BimToConnections.Model
{
}

namespace SyneLin.Connections.Executions
{
}

namespace SyneLin.Connections.Model.Interface
{
}

namespace SyneLin.Connections.ProfileDB
{
}

namespace SyneLin.MprlManager.Data
{
}

namespace SyneLin.MprlModel.Material.Steel.Perst
{
}

namespace SyneLin.MPRL.Common
{
}

namespace SyneLin.MPRL.Material
{
}

namespace SyneLin.MPRL.Section
{
}

namespace SyneLin.WsBselBasicTypes.Lib
{
}

namespace SyneLin.WsLib.BaseData
{
}

namespace SyneLin.WsLibCssService.LibraryEntities
{
}
