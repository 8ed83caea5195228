// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds. Declaring them lets those files compile as they are written; a type that a
// file does use from them shows in gaps.py under its own name.
namespace CI.ConcCalculationsEc2
{
}

namespace CI.ConcreteStructureCalculation
{
}

namespace CI.Structures
{
}

namespace GALVENO.Concrete.ApplicationEntry
{
}

namespace GALVENO.Concrete.DataModel.ReinforcedSection.Solution1D.Single
{
}

namespace GALVENO.Concrete.SingleCheckProject.Factory
{
}

namespace GALVENO.Services.Service.ServiceStateCheck
{
}

namespace GALVENO.StructModel.Structure.Instances
{
}

namespace Result_Connection
{
}
