// Namespaces that the settings dialog's files import (using lines) but from which they use no type.
namespace CI.Controls.PropertyGrid
{
}
