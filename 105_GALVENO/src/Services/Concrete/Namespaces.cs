// Namespaces of the concrete services that the parts import (using lines) but from which no type
// is written yet. Declaring them lets a file that uses no type from them compile as it is written;
// a type that a file does use from them shows in gaps.py under its own name.
namespace GALVENO.Services.Concrete.SIA
{
}

namespace GALVENO.Services.Concrete.GFRP
{
}


namespace GALVENO.Services.Concrete.ServicePoint.Results.GFRP
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.Checks
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.ULS
{
}

namespace GALVENO.Services.Concrete.SectionModel.Design.Services
{
}
