// Namespaces of the solver interface that the parts import (using lines) but from which they use no
// type yet. PrideZa.FemSolver and its Commands are the solver's own client, outside the tree; its
// stand-in is stubs/Hosts/PrideZa.FemSolver.
namespace PrideZa.FemSolverAbstraction.DTOs
{
}

namespace PrideZa.FemSolverAbstraction.Commands
{
}

namespace PrideZa.FemSolver
{
}

namespace PrideZa.FemSolver.Commands
{
}
