// Namespaces of the GALVENO analysis family that the parts import (using lines) but from which
// they use no type. Declaring them lets those files compile as they are written.
namespace GALVENO.Analysis.BaseModule.Results.ResultServices
{
}

namespace GALVENO.Analysis.FEM.Results
{
}

namespace GALVENO.Analysis.General
{
}

namespace GALVENO.Analysis.DataConnector
{
}
