// Namespaces that 065's built files import (using lines) but from which they use no type yet.
namespace GALVENO.UI.ProjectUI.Projects
{
}

namespace PrideZa.AnalyticalModel.Factories
{
}

namespace SyneLin.ModelRom
{
}
