// Namespaces of the scene presentation family that the parts import (using lines) but from which they use
// no type. Declaring them lets those files compile as they are written.
namespace SyneLin.Presentation.Data
{
}

namespace SyneLin.Presentation.Scene3D.Model
{
}
