// Namespaces of the store that its files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace PrideZa.Store.Extensions
{
}

namespace PrideZa.Store.Mapper
{
}

namespace PrideZa.Store.Services.SyneLinApiExtensions
{
}

namespace PrideZa.Store.SyneLinApiModel.BIM
{
}

namespace PrideZa.Store.SyneLinApiModel.Connection
{
}

namespace PrideZa.Store.Utilities
{
}

namespace PrideZa.Store.Presenters.PresenterHelpers
{
}

namespace GALVENO.StructModel.Structure.Geometry
{
}

namespace GALVENO.StructModel.Structure.ImmutableWrappers
{
}

namespace GALVENO.StructModel.StructuralMember
{
}

namespace GALVENO.StructModel.Plugins
{
}

namespace CI.Associations
{
}

namespace SyneLin.BimToConnectionsService
{
}

namespace SyneLin.SyneLinApiModel.Dummy
{
}

namespace CI.DataProvider
{
}

namespace GALVENO.UI.Results
{
}

namespace PrideZa.Plugin.Extensions
{
}

namespace PrideZa.Structure.AppAutomation.Common
{
}
