// Namespaces that 141's helpers import (using lines) but from which they use no type. Declaring
// them lets those files compile as they are written.
namespace GALVENO.StructModel.Core
{
}
