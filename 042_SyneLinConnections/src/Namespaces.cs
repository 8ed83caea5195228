// Namespaces that the part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace CI.Machine.Input
{
}

namespace Common.StructuralElements
{
}

namespace GALVENO.StructModel.Reference
{
}

namespace GALVENO.StructModel.Repositories
{
}

namespace PrideZa.BIM.geometryParts
{
}

namespace PrideZa.ConDesignProposer.Common.Commands
{
}

namespace PrideZa.ConnectionBasicTypes.Base
{
}

namespace PrideZa.ConnectionBasicTypes.Connections
{
}

namespace PrideZa.ConnectionBasicTypes.Enums
{
}

namespace PrideZa.ConnectionBasicTypes.Results.HistoryRecords
{
}

namespace StructuralModelTools.BasicTypes.Materials
{
}

namespace StructuralModelTools.CssWs
{
}

namespace StructuralModelTools.Geometry3D
{
}

namespace SyneLin.Connections.Algorithms
{
}

namespace SyneLin.Connections.BIM
{
}

namespace SyneLin.Connections.Profile
{
}

namespace SyneLin.Connections.Utils
{
}

namespace SyneLin.Connections.Wrapper
{
}
