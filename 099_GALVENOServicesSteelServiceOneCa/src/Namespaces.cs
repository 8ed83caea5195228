// Namespaces that this part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace GALVENO.CalculationSetup
{
}

namespace GALVENO.Infrastructure.StrCmdDataGet
{
}

namespace GALVENO.K2Solver.Result
{
}

namespace GALVENO.Member
{
}

namespace GALVENO.Member.Fatigue
{
}

namespace GALVENO.Member2D
{
}

namespace GALVENO.MemberTapered
{
}

namespace GALVENO.Results.ClassificationResults
{
}

namespace GALVENO.Results.StructureObjectResults
{
}

namespace GALVENO.Results.StructureResults
{
}

namespace GALVENO.Services.Stability
{
}

namespace GALVENO.Services.Steel.ServiceOne.Calculations.EC3.New
{
}

namespace GALVENO.Services.Steel.ServiceOne.DataModel.Member1D.EN
{
}

namespace GALVENO.ServicesBase
{
}

namespace GALVENO.StructModel.Buckling
{
}

namespace GALVENO.StructModel.FEMInterface
{
}

namespace GALVENO.StructModel.FireDesign.ECEN.CollapseTemperature
{
}

namespace GALVENO.StructModel.Material
{
}

namespace GALVENO.StructModel.Materials.IsoCodes
{
}

namespace GALVENO.StructModel.MemberData
{
}

namespace GALVENO.Structures
{
}

namespace SyneLin.SteelCheckCalculation
{
}


namespace GALVENO.Services.Setup.Steel.SIA
{
}

namespace SyneLin.Service.Steel.Calculations
{
}
