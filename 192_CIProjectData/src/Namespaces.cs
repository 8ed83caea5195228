// Namespaces of the project data family that the parts import (using lines) but from which they
// use no type. Declaring them lets those files compile as they are written.
namespace CI.ProjectData.APIStructures
{
}

namespace CI.ProjectData.Apps.Conc.Concrete
{
}

namespace CI.ProjectData.Apps.Conc.ServicePoint.ImpFailStandardProbability
{
}

namespace CI.ProjectData.Apps.Conc.ServicePoint.ResEffectors.IdealDesign
{
}

namespace CI.ProjectData.Apps.Conc.ServicePoint.ResEffectors.InStdDesign
{
}

namespace CI.ProjectData.Apps.Conc.ServicePoint.ResEffectors.PrestressSchematization
{
}

namespace CI.ProjectData.Apps.Conc.ServicePoint.ResLimitContribution
{
}

namespace CI.ProjectData.Apps.Conc.ServicePoint.ResStateProbability
{
}

namespace CI.ProjectData.Code
{
}

namespace CI.ProjectData.ItemTable
{
}

namespace CI.ProjectData.Prestress
{
}

namespace CI.ProjectData.PublicationLogger
{
}

namespace CI.ProjectDataModel
{
}
