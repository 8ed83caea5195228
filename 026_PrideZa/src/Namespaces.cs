// Namespaces that 026's built files import (using lines) but from which they use no type yet.
namespace OpenModelHelpers
{
}

namespace PrideZa.BimApi
{
}

namespace PrideZa.Validations
{
}

namespace CI.GraphicModel.Drawables
{
}

namespace PrideZa.SettingsUI.ViewModels.Behavior
{
}

namespace PrideZa.SettingsUI.Steel
{
}

namespace PrideZa.ViewModels.Ribbon
{
}

namespace ValroTra.Module.ViewModel
{
}

namespace Plugin
{
}

namespace GALVENO.UI.Common.Interface
{
}
