// Namespaces that 141's helpers import (using lines) but from which they use no type. Declaring
// them lets those files compile as they are written.
namespace GALVENO.StructModel.Core
{
}

namespace Common.Controls.ViewModels
{
}

// IdeaBasicSelectorItem's "using Material;" (inside PropertyGrid.Models.PropertyItemModels; a global
// Material namespace would clash with the type Material that other parts name).
namespace PropertyGrid.Models.PropertyItemModels.Material
{
}
