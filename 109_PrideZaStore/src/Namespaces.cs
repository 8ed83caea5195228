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
