// Namespaces of the GALVENO service types and services common that the parts import (using
// lines) but from which they use no type. Declaring them lets those files compile as they are
// written.
namespace GALVENO.Services.Processors
{
}

namespace GALVENO.ServiceTypes.Common
{
}

namespace GALVENO.ServiceTypes.Concrete.ReinforcedSectionTypes.ParameterAnalysis
{
}

namespace GALVENO.ServiceTypes.Concrete.ReinforcedSectionTypes.Results
{
}

namespace GALVENO.ServiceTypes.EnvelopeService
{
}

namespace GALVENO.ServiceTypes.Names
{
}

namespace GALVENO.ServiceTypes.Persistence
{
}

namespace GALVENO.ServiceTypes.Tendon
{
}

namespace GALVENO.Services.Common.BsTypes
{
}

namespace GALVENO.Services.Common.Factory
{
}

namespace GALVENO.Services.Common.NodeEditor
{
}

namespace GALVENO.Services.Common.Numbers
{
}

namespace GALVENO.Services.Common.PersistenceModel
{
}

namespace GALVENO.Services.Common.Primitives
{
}

namespace GALVENO.Services.Common.Results.ResultLogic
{
}

namespace GALVENO.Services.Common.ServiceOne.PresentationUtilities
{
}

namespace GALVENO.Services.Common.ServiceOne.Results
{
}

namespace GALVENO.Services.Common.ServiceOne.Settings
{
}

namespace GALVENO.Services.Common.Setup
{
}

namespace GALVENO.Services.Common.SimpleMessage
{
}

namespace GALVENO.Services.Common.StatickEquilibrium
{
}

namespace GALVENO.Services.Common.Validation
{
}

namespace GALVENO.ServicesCommon.Exception
{
}

namespace GALVENO.ServicesCommon.GeomItemPresentation
{
}

namespace GALVENO.ServicesCommon.Notification
{
}

namespace GALVENO.ServicesCommon.Steel
{
}

namespace GALVENO.ServicesCommon.UnitConverters
{
}
