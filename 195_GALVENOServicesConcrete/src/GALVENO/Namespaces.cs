// Namespaces of the material, cross-section, reinforced-section and concrete result families
// that the parts import (using lines) but from which they use no type. Declaring them lets those
// files compile as they are written; a type that a file does use from them shows in gaps.py
// under its own name.

namespace GALVENO.UI.ReinforcedSection
{
}

namespace GALVENO.UI.Services.ReinforcedSection.Windows
{
}

namespace GALVENO.UI.Services.Concrete.ServicePoint.Result
{
}
