// Namespaces that the connection modeller's start imports (using lines) but from which it uses no
// type. Declaring them lets those files compile as they are written.
namespace CI.Public.Connections.Import
{
}

namespace ConModeler.InformationMessages
{
}

namespace EyeshotStarter
{
}

namespace SyneLin.Selection
{
}
