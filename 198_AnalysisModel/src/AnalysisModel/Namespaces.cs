// Namespaces of the analysis model that the analysis model creators and result readers import (using
// lines) but from which they use no type. Declaring them lets those files compile as they are written.
namespace AnalysisModel.AnalData
{
}

namespace AnalysisModel.BoundaryConditions
{
}

namespace AnalysisModel.Desktop
{
}

namespace AnalysisModel.Enums
{
}

namespace AnalysisModel.FrameJoints
{
}

namespace AnalysisModel.LoadCases
{
}

namespace AnalysisModel.Loading
{
}

namespace AnalysisModel.Persistence
{
}

namespace AnalysisModel.Results
{
}

namespace AnalysisModel.SetOperations
{
}

namespace AnalysisModel.Settings
{
}

namespace AnalysisModel.StrucureModelContainment
{
}

namespace AnalysisModel.SupportingMethods
{
}

namespace AnalysisModel.TypesSAP
{
}

namespace AnalysisModel.loads
{
}

namespace AnalysisModel.Fem
{
}

namespace AnalysisModel.Geometry
{
}

namespace AnalysisModel.IO.All
{
}

namespace AnalysisModel.Members
{
}

namespace AnalysisModel.ResultsData
{
}

namespace AnalysisModel.SectionProperties
{
}

namespace AnalysisModel.SupportingData
{
}

namespace AnalysisModel.UserDataObjects
{
}

namespace AnalysisModel.WriterReader
{
}
