// Namespaces that the analysis model creators (104, 113) and the result readers (064) import (using lines)
// but from which they use no type. Declaring them lets those files compile as they are written.
namespace AnalysisModelCreator.Barrel
{
}

namespace AnalysisModelCreator.Connections
{
}

namespace AnalysisModelCreator.Framework
{
}

namespace AnalysisModelCreator.Framework.SupportingMethods
{
}

namespace AnalysisModelCreator.GeometryTools
{
}

namespace AnalysisModelCreator.StructureTools
{
}

namespace AnalysisModelCreator.SupportingClasses
{
}

namespace CI.JobServices
{
}

namespace CI.JobServices.WorkProgress
{
}

namespace CI.ModelBridges
{
}

namespace CI.StructModelServices
{
}

namespace CI.StructModelServices.Concrete
{
}

namespace CI.StructModelServices.Concrete.Default
{
}

namespace CI.StructModelTools
{
}

namespace GALVENO.Services.CommonData
{
}

namespace GALVENO.Services.Concrete.Mathematics
{
}

namespace GALVENO.LibDbAdapter
{
}

namespace GALVENO.Results.SkewedModel
{
}

namespace CI.Logger
{
}

namespace CI.Numerics
{
}

namespace CI.Properties
{
}

namespace GALVENO.StructModel.Settings
{
}
