// Namespaces of the structural model that the parts import (using lines) but from which they use
// no type. Declaring them lets those files compile as they are written.
namespace GALVENO.StructModel.Entities
{
}

namespace GALVENO.StructModel.Model
{
}

namespace GALVENO.StructModel.PartModel
{
}

namespace GALVENO.StructModel.StructuralElements
{
}

namespace GALVENO.StructModel.Loading.Types
{
}

namespace GALVENO.StructModel.Materials
{
}

namespace GALVENO.StructModel.Models
{
}

namespace GALVENO.StructModel.Results
{
}

namespace GALVENO.StructModel.Structure.SteelStructure
{
}

namespace GALVENO.StructModel.Reinforcement.RebarDesign
{
}
