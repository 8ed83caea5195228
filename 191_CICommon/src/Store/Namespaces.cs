// Namespaces of the store that its reducer imports (using lines) but from which it uses no type.
// Declaring them lets that file compile as it is written.
namespace CI.Common.Models.Changes
{
}

namespace CI.Common.Store.Model.Changes
{
}
