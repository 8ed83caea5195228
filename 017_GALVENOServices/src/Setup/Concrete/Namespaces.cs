// Namespaces of the concrete code setups that the parts import (using lines) but from which no type
// is written yet. Declaring them lets a file that uses no type from them compile as it is written.
namespace GALVENO.Services.Setup.Concrete.SIA
{
}
