// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds. Declaring them lets those files compile as they are written; a type that a
// file does use from them shows in gaps.py under its own name.
namespace ProjectModule
{
}

namespace PrideZa.MinimumReinforcementData
{
}

namespace PrideZa.SMemberStore.Common
{
}

namespace PrideZa.Structure.Results.Extensions
{
}

namespace PrideZa.Structure.Services.CheckServices
{
}

namespace PrideZa.SMemberStore.Reducers.Structure.ActionHandler
{
}
