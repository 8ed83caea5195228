// Namespaces that the connection's analysis model creator imports (using lines) but from which it uses no
// type. Declaring them lets those files compile as they are written.
namespace CIM
{
}

namespace CIM.Geometry
{
}

namespace Operations
{
}

namespace CI.ElementToolkit
{
}

namespace CI.StructElements
{
}

namespace CI.StructElements.Common
{
}

namespace CI.StructuralElements.Materials
{
}

namespace CI.StructuralElements.Products
{
}

namespace CI.StructuralElements.Products.StructuralElement
{
}

namespace PrideZa.ConnectionBasicTypes.Connections
{
}

namespace PrideZa.ConnectionCalculator
{
}

namespace PrideZa.ConnectionCalculator.ConnectionModifications
{
}

namespace SyneLin.ConnectionCalculator.BoltPositionTransforms
{
}

namespace SyneLin.ConnectionCalculator.CrossSections
{
}

namespace SyneLin.Connections.Common
{
}

namespace SyneLin.Connections.Data.Material
{
}

namespace SyneLin.Connections.Database
{
}

namespace SyneLin.Connections.Results
{
}

namespace SyneLin.Connections.Utils
{
}

namespace SyneLin.Connections.V2
{
}
