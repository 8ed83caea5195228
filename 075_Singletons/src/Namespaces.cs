// Namespaces that this part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace CI.Analytics
{
}

namespace CI.Analytics.Types
{
}

namespace CI.ProjectData.Events
{
}

namespace CI.ApplicationServices.MainProject
{
}

namespace CI.ApplicationServices.Overview
{
}

namespace GALVENO.Services.BasicTypes
{
}

namespace GALVENO.Services.CommonUI.BillOfMaterials
{
}

namespace GALVENO.Services.CommonUI.Setup.Renderers
{
}

namespace GALVENO.Services.ConSetup
{
}

namespace GALVENO.Services.DEVELOPMENT
{
}

namespace GALVENO.Services.EquilibriumData2D
{
}

namespace GALVENO.Services.ModelEntities
{
}

namespace GALVENO.Services.Utils
{
}

namespace GALVENO.StartupApp.ImportFromEpw
{
}

namespace GALVENO.StartupApp.MainAppCommands
{
}

namespace GALVENO.StartupApp.Services.Common
{
}

namespace GALVENO.StartupApp.Version
{
}

namespace GALVENO.UI.CommonUI.Commands
{
}

namespace GALVENO.UI.CommonUI.Services
{
}

namespace GALVENO.UI.StructModelIntegration.Controls.Common
{
}

namespace GALVENO.UI.StructModelIntegration.Controls.CrossSelect
{
}

namespace GALVENO.UI.StructModelIntegration.Controls.CrossSelect.Loads
{
}

namespace GALVENO.UI.StructModelIntegration.Controls.CrossSelect.Resources
{
}

namespace GALVENO.UI.StructModelIntegration.Controls.CrossSelect.Structure
{
}

