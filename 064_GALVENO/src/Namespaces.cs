// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds. Declaring them lets those files compile as they are written; a type that a
// file does use from them shows in gaps.py under its own name.
namespace CI.Data.CrossSection.Shapes
{
}

namespace CI.Models.Design
{
}

namespace CI.StructuralModel
{
}

namespace GALVENO.Data.Common.Results
{
}

namespace GALVENO.Desktop
{
}

namespace GALVENO.FileIO
{
}

namespace GALVENO.Model.StrModel
{
}

namespace GALVENO.Results.Section.BarSection
{
}

namespace GALVENO.ResultsStorage
{
}

namespace GALVENO.StructModel.Element1D
{
}

namespace Service.RequestProcessor.AnalysisModel
{
}

namespace Service.RequestProcessor.Results
{
}
