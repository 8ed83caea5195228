// Namespaces of the material, cross-section, reinforced-section and structural-element families
// that the parts import (using lines) but from which they use no type: the types they take stand
// under the GALVENO.StructModel names. Declaring them lets those files compile as they are written.

namespace CI.CrossSection
{
}
