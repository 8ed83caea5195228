// Namespaces that this part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace CI.Extensions
{
}

namespace CI.WpfControlLib.FW6.ResultsTextPresentation
{
}

namespace GALVENO.BasicConstructions
{
}

namespace GALVENO.StructModel.GroupCmd
{
}

namespace GALVENO.StructModel.Interface.LoadingsForFBD
{
}

namespace GALVENO.StructModel.Loading.DangerousCombinations
{
}

namespace GALVENO.StructModel.ModelersManagers
{
}

namespace GALVENO.StructModel.Plasticity
{
}

namespace GALVENO.StructModel.VolumeLoad
{
}

namespace GALVENO.UI.Documents.Content
{
}

namespace GALVENO.UI.ProjectData
{
}

namespace StructuralModelTools.RCSectionGenerator
{
}

