// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds. Declaring them lets those files compile as they are written.
namespace PrideZa.Model
{
}

namespace GALVENO.StructModel.FeModel
{
}
