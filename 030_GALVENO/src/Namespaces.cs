// Namespaces that this part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace GALVENO.MPRL
{
}

namespace GALVENO.StructModel.Calc
{
}

namespace GALVENO.UI.BaseControlsWpf
{
}

namespace GALVENO.UI.Common.WpfHelper
{
}

namespace GALVENO.UI.StructModel.Libraries.MaterialLibraryControl
{
}

namespace ManagementServices.Configuration
{
}

namespace Presentation2D.TransverseSection
{
}

namespace SyneLin.MprlDialog
{
}


namespace GALVENO.CrossSection.Model
{
}

namespace GALVENO.Material.Model
{
}

namespace GALVENO.UI.Forms
{
}

namespace GALVENO.UI.StructModel.StructuralModelTools
{
}

namespace GALVENO.WpfTool
{
}

namespace GALVENO.WpfTool.DrawPicker
{
}
