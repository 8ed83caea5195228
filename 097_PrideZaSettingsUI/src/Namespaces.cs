// Namespaces that the settings dialog's files import (using lines) but from which they use no type.
namespace CI.Controls.PropertyGrid
{
}

// 026's property grid view model base imports these too.
namespace PrideZa.SettingsUI.ViewModels.Enums
{
}

namespace PrideZa.SettingsUI.ViewModels.Interaction
{
}
