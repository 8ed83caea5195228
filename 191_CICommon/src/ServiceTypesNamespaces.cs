// Namespaces of the service-types, services-common and loading family that the parts import
// (using lines) but from which they use no type. Declaring them lets those files compile as
// they are written.
namespace CI.Loading.Concrete
{
}

namespace CI.Loading.EditModel
{
}

namespace CI.Loading.Geometry
{
}

namespace CI.Loading.Imp
{
}

namespace CI.Loading.LoadParams
{
}

namespace CI.Loading.LoadSpecifig
{
}

namespace CI.ServiceTypes.AnalysisModelCreator
{
}

namespace CI.ServiceTypes.Base
{
}

namespace CI.ServiceTypes.CalculationBase
{
}

namespace CI.ServiceTypes.CalculationControl.UIPresenter
{
}

namespace CI.ServiceTypes.CheckMember
{
}

namespace CI.ServiceTypes.Common
{
}

namespace CI.ServiceTypes.Concrete
{
}

namespace CI.ServiceTypes.ConnectionProject
{
}

namespace CI.ServiceTypes.DRDesign
{
}

namespace CI.ServiceTypes.ErrorHandling
{
}

namespace CI.ServiceTypes.FormOper
{
}

namespace CI.ServiceTypes.Grcs
{
}

namespace CI.ServiceTypes.Interfaces
{
}

namespace CI.ServiceTypes.Logging
{
}

namespace CI.ServiceTypes.Progress
{
}

namespace CI.ServiceTypes.Reader
{
}

namespace CI.ServiceTypes.ReinforcedDetail
{
}

namespace CI.ServiceTypes.Services
{
}

namespace CI.ServicesCommon.Concrete.Enums
{
}

namespace CI.ServicesCommon.Control
{
}

namespace CI.ServicesCommon.Data
{
}

namespace CI.ServicesCommon.Enums
{
}

namespace CI.ServicesCommon.Events
{
}

namespace CI.ServicesCommon.Invocation.Core
{
}

namespace CI.ServicesCommon.Invocation.Job
{
}

namespace CI.ServicesCommon.Logger
{
}

namespace CI.ServicesCommon.LoggerR
{
}

namespace CI.ServicesCommon.Material
{
}

namespace CI.ServicesCommon.Math
{
}

namespace CI.ServicesCommon.Members
{
}

namespace CI.ServicesCommon.Notifications
{
}

namespace CI.ServicesCommon.Plane.Drawing
{
}

namespace CI.ServicesCommon.Progress
{
}

namespace CI.ServicesCommon.ProjectCompatibility
{
}

namespace CI.ServicesCommon.Property
{
}

namespace CI.ServicesCommon.SectionPart
{
}

namespace CI.ServicesCommon.Services.ResultData
{
}

namespace CI.ServicesCommon.Settings
{
}

namespace CI.ServicesCommon.StructModelExtensions
{
}

namespace CI.ServicesCommon.StructureHelpers
{
}

namespace CI.ServicesCommon.Units
{
}

namespace CI.ServicesCommon.Wizard
{
}
